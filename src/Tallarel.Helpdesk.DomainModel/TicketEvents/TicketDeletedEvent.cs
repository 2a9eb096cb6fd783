/*
 * Records that a ticket was deleted. Unlike most events here, it is flagged not to affect the end
 * user's last-update date.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketDeletedEvent : TicketEvent
    {
        public TicketDeletedEvent(Origin origin, Ticket ticket)
            : base(origin, ticket, TicketEventType.TicketDeleted, false)
        {
        }

        protected TicketDeletedEvent()
        {
        }
    }
}
