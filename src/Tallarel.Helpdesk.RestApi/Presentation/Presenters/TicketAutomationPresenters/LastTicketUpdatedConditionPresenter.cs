/*
 * Presents a last-updated condition. LastTicketUpdatedConditionRest fixes the generic condition
 * shape to a schedule-time operator and an int argument, and the presenter copies both onto the
 * base result.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.RestModels.Resources.Automation;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    public class LastTicketUpdatedConditionRest : ConditionWithArgument<ScheduleTimeOperator, int>
    {
    }

    public class LastTicketUpdatedConditionPresenter : ATicketConditionPresenter<LastUpdatedCondition, LastTicketUpdatedConditionRest>
    {
        public override LastTicketUpdatedConditionRest Present(LastUpdatedCondition condition)
        {
            var rest = base.Present(condition);
            rest.Operator = condition.Operator;
            // The int is copied as it is, with no conversion.
            rest.Argument = condition.Argument;

            return rest;
        }
    }
}
