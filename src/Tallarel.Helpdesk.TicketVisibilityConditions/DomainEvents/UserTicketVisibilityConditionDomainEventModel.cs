/*
 * Event snapshot of one visibility condition: the referenced ids of type T, plus the condition's
 * operator.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;

namespace Tallarel.Helpdesk.TicketVisibilityConditions.DomainEvents
{
    public class UserTicketVisibilityConditionDomainEventModel<T>
    {
        public List<T> Ids { get; set; }
        public Operator Operator { get; set; }
    }
}
