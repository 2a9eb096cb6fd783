/*
 * Presents a subject condition in REST form, with a contains operator and one string argument. The
 * base presenter builds the object and this class fills in the operator and the joined argument.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    using System;
    using Tallarel.Core.App.IoC;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
    using Tallarel.Helpdesk.RestModels.Resources.Automation;

    public class SubjectConditionRest : ConditionWithArgument<ContainsOperator, String>
    {
    }

    [Component]
    public class TicketCreatedSubjectConditionPresenter : ATicketConditionPresenter<SubjectCondition, SubjectConditionRest>
    {
        public override SubjectConditionRest Present(SubjectCondition condition)
        {
            SubjectConditionRest restCondition = base.Present(condition);

            restCondition.Operator = condition.Operator;
            // string.Join flattens the argument into one comma-separated string, so "invoice" and
            // "refund" become "invoice,refund". There is no null or empty guard here, unlike the
            // subject-changed presenter.
            restCondition.Argument = string.Join(",", condition.Argument);

            return restCondition;
        }
    }
}
