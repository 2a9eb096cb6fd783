/*
 * Builds a priority condition from stored strings, choosing the class by trigger:
 * PriorityCondition for TicketAdded, PriorityChangedCondition with its own operator enum for
 * TicketUpdated, and NotSupportedException otherwise.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Priorities;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class PriorityConditionFactory : ISingleConditionFactory<string>
    {
        public Condition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            switch (trigger)
            {
                case AutomationTrigger.TicketAdded:
                    // Operator names are parsed ignoring case, and an unknown name throws
                    // ArgumentException; a null argument becomes Guid.Empty, while malformed text
                    // makes new Guid throw FormatException.
                    return new PriorityCondition(
                        (ComparisionOperator) Enum.Parse(typeof (ComparisionOperator), @operator, true),
                        argument == null ? Guid.Empty : new Guid(argument));
                case AutomationTrigger.TicketUpdated:
                    return new PriorityChangedCondition(
                        (FullChangedWithDefaultAndComparisionOperator) Enum.Parse(typeof (FullChangedWithDefaultAndComparisionOperator), @operator, true),
                        argument == null ? Guid.Empty : new Guid(argument));
                case AutomationTrigger.LastTicketUpdated:
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
