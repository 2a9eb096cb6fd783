/*
 * Creates a LastUpdatedCondition only for the LastTicketUpdated trigger, with the operator
 * choosing hours or days.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Automations;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class LastUpdatedConditionFactory
        : ISingleConditionFactory<string>
    {
        public Condition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            switch (trigger)
            {
                case AutomationTrigger.LastTicketUpdated:
                    return new LastUpdatedCondition(
                        (ScheduleTimeOperator) Enum.Parse(typeof (ScheduleTimeOperator), @operator, true),
                        int.Parse(argument));
                case AutomationTrigger.TicketAdded:
                case AutomationTrigger.TicketUpdated:
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
