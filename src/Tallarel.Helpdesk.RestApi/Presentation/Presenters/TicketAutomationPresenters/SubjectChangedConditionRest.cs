/*
 * Presents a subject-changed condition in REST form, with a changed-or-contains operator and a
 * single string. The domain argument is reduced to one comma-separated string, or to null when it
 * holds nothing.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    using System;
    using System.Linq;
    using Tallarel.Core.App.IoC;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
    using Tallarel.Helpdesk.RestModels.Resources.Automation;

    public class SubjectChangedConditionRest : ConditionWithArgument<
        SimpleChangedWithContainsOperator,
        string>
    {
    }

    [Component]
    public class TicketSubjectChangedConditionPresenter : ATicketConditionPresenter<
            SubjectChangedCondition,
            SubjectChangedConditionRest>
    {
        public override SubjectChangedConditionRest Present(SubjectChangedCondition condition)
        {
            SubjectChangedConditionRest restCondition = base.Present(condition);

            restCondition.Operator = condition.Operator;
            // A null or empty argument gives null instead of an empty string. Otherwise the values
            // are joined with commas, so "urgent" and "outage" give "urgent,outage". The null test
            // comes first, so Any() is never called on null.
            restCondition.Argument = condition.Argument != null && condition.Argument.Any()
                ? String.Join(",", condition.Argument)
                : null;

            return restCondition;
        }
    }
}
