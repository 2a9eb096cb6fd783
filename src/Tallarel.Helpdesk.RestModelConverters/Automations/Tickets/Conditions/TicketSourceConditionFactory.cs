/*
 * Builds a ticket-source condition from an operator name and an array of sources, choosing the
 * changed variant for update triggers and the plain one for creation and scheduled runs.
 */
namespace Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions
{
    using System;
    using DomainModel.Automations;
    using DomainModel.Automations.Tickets.Conditions;
    using DomainModel.Automations.Tickets.Conditions.Operators;

    internal class TicketSourceConditionFactory : ISingleConditionFactory<string[]>
    {
        public AutomationCondition Create(AutomationTrigger trigger, string @operator, string[] argument)
        {
            switch (trigger)
            {
                case AutomationTrigger.AfterCreation:
                case AutomationTrigger.OnSchedule:
                    return new TicketSourceCondition((TicketFromMailSourceOperator)Enum.Parse(typeof(TicketFromMailSourceOperator), @operator, true), argument);

                case AutomationTrigger.AfterUpdate:
                    // Both branches parse the same TicketFromMailSourceOperator enum; only the
                    // condition type differs, and the array is handed over as given.
                    return new TicketSourceChangedCondition((TicketFromMailSourceOperator)Enum.Parse(typeof(TicketFromMailSourceOperator), @operator, true), argument);

                default:
                    throw new NotSupportedException();
            }
        }
    }
}
