/*
 * Records that a ticket was rejected. It is stamped with the current time and flagged to affect
 * the end user's last-update date.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketRejectedEvent : TicketEvent
    {
        public TicketRejectedEvent(Origin origin, Ticket ticket)
            : base(origin, ticket, TicketEventType.TicketRejected, true)
        {
        }

        protected TicketRejectedEvent()
        {
        }
    }
}
