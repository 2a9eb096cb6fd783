/*
 * Records a priority change; the new priority is read from the ticket, so build the event after
 * the ticket's priority is updated.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketPriorityChangedEvent : TicketEvent
    {
        internal TicketPriorityChangedEvent(Origin origin, Ticket ticket, Priority oldPriority)
            : base(origin, ticket, TicketEventType.PriorityChanged, false)
        {
            OldPriority = oldPriority;
            NewPriority = ticket.Priority;
        }

        protected TicketPriorityChangedEvent() { }
    }
}
