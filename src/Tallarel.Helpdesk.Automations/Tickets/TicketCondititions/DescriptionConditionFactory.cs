/*
 * Creates a DescriptionCondition for the TicketAdded trigger only, parsing the operator name
 * case-insensitively; other triggers throw NotSupportedException.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Automations;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class DescriptionConditionFactory
        : ISingleConditionFactory<string>
    {
        public Condition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            switch (trigger)
            {
                case AutomationTrigger.TicketAdded:
                    // The argument is passed unchanged; the constructor splits it on commas, so a
                    // null argument throws there.
                    return new DescriptionCondition(
                        (ContainsOperator)Enum.Parse(typeof(ContainsOperator), @operator, true), argument);
                case AutomationTrigger.TicketUpdated:
                case AutomationTrigger.LastTicketUpdated:
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
