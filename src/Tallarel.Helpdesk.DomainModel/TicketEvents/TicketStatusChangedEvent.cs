/*
 * Records a status change, pairing the given old status with the ticket's current Status, which
 * must already be the new one.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketStatusChangedEvent : TicketEvent
    {
        public TicketStatusChangedEvent(Origin origin, Ticket ticket, TicketStatus oldStatus)
            : base(origin, ticket, TicketEventType.StatusChanged, true)
        {
            OldStatus = oldStatus;
            NewStatus = ticket.Status;
        }

        protected TicketStatusChangedEvent() { }
    }
}
