/*
 * Presents a plain status condition in REST form. The base presenter builds the object and this
 * class adds an is-operator and a ticket status argument.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    using Tallarel.Core.App.IoC;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
    using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
    using Tallarel.Helpdesk.DomainModel.Tickets;
    using Tallarel.Helpdesk.RestModels.Resources.Automation;

    /// <summary>
    /// The status argument is not nullable here, so the REST form always carries a status value.
    /// This differs from StatusChangedConditionRest.
    /// </summary>
    public class StatusConditionRest : ConditionWithArgument<OperatorIs, TicketStatus>
    {
    }

    [Component]
    public class TicketStatusConditionPresenter : ATicketConditionPresenter<StatusCondition, StatusConditionRest>
    {
        public override StatusConditionRest Present(StatusCondition condition)
        {
            StatusConditionRest restCondition = base.Present(condition);

            restCondition.Operator = condition.Operator;
            // The enum value is assigned unchanged, with no null handling needed.
            restCondition.Argument = condition.Argument;

            return restCondition;
        }
    }
}
