/*
 * Carries a condition type and an operator; the generic subclass adds an array of ids whose
 * element type is T.
 */
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketsVisibility
{
    public abstract class TicketVisibilityConditionsBaseUpdater
    {
        public Type ConditionType { get; set; }

        public Operator Operator { get; set; }
    }
    
    public class TicketVisibilityConditionsUpdater<T> : TicketVisibilityConditionsBaseUpdater
    {
        public T[] Ids { get; set; }
    }
}
