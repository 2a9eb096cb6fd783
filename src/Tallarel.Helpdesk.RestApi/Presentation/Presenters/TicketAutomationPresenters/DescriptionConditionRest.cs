/*
 * Presents a description condition in REST form, with a contains operator and one string argument.
 * The base presenter builds the object and this class fills in the operator and the argument.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    using System;
    using Tallarel.Core.App.IoC;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
    using Tallarel.Helpdesk.RestModels.Resources.Automation;

    public class DescriptionConditionRest : ConditionWithArgument<ContainsOperator, String>
    {
    }

    [Component]
    public class TicketCreatedDescriptionConditionPresenter : ATicketConditionPresenter<DescriptionCondition, DescriptionConditionRest>
    {
        public override DescriptionConditionRest Present(DescriptionCondition condition)
        {
            DescriptionConditionRest restCondition = base.Present(condition);

            restCondition.Operator = condition.Operator;
            // string.Join turns the domain argument into one comma-separated string, so values
            // "error" and "crash" become "error,crash". No null or empty check comes before the
            // join, unlike the changed-subject presenter.
            restCondition.Argument = string.Join(",", condition.Argument);

            return restCondition;
        }
    }
}
