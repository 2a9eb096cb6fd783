/*
 * Builds a category condition from stored operator and argument strings, choosing the class by
 * trigger: a current-category check for TicketAdded, a change check for TicketUpdated, and
 * NotSupportedException otherwise.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Categories;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class CategoryConditionFactory
        : ISingleConditionFactory<string>
    {
        public Condition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            switch (trigger)
            {
                case AutomationTrigger.TicketAdded:
                    // Enum.Parse ignores case and throws ArgumentException for an unknown name; a
                    // null argument becomes Guid.Empty, and malformed text makes new Guid throw
                    // FormatException.
                    return new CategoryCondition(
                        (DefaultOperatorIs) Enum.Parse(typeof (DefaultOperatorIs), @operator, true),
                        argument == null ? Guid.Empty : new Guid(argument));
                case AutomationTrigger.TicketUpdated:
                    return new CategoryChangedCondition(
                        (FullChangedWithDefaultOperator)Enum.Parse(typeof (FullChangedWithDefaultOperator), @operator, true),
                        argument == null ? Guid.Empty : new Guid(argument));
                case AutomationTrigger.LastTicketUpdated:
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
