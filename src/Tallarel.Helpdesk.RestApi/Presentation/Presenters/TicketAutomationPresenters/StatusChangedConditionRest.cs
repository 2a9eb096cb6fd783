/*
 * Presents a status-changed condition in REST form, with a FullChangedWithIsOperator operator and
 * an optional ticket status. The base presenter builds the object and this class copies in both
 * fields.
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
    /// The nullable TicketStatus lets the REST form hold a condition without a status. The plain
    /// status condition uses a non-nullable status instead.
    /// </summary>
    public class StatusChangedConditionRest : ConditionWithArgument<
            FullChangedWithIsOperator,
            TicketStatus?>
    {
    }

    [Component]
    public class TicketStatusChangedConditionPresenter : ATicketConditionPresenter<
            StatusChangedCondition,
            StatusChangedConditionRest>
    {
        public override StatusChangedConditionRest Present(StatusChangedCondition condition)
        {
            StatusChangedConditionRest restCondition = base.Present(condition);

            restCondition.Operator = condition.Operator;
            // The status enum is copied directly. Because the target is nullable, it can also hold
            // null when the domain side has no status.
            restCondition.Argument = condition.Argument;

            return restCondition;
        }
    }
}
