/*
 * Records that a ticket was accepted. The shorter base constructor stamps it with the current time
 * and marks it as affecting the end user's last-update date.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketAcceptedEvent : TicketEvent
    {
        public TicketAcceptedEvent(Origin origin, Ticket ticket)
            : base(origin, ticket, TicketEventType.TicketAccepted, true)
        {
        }

        protected TicketAcceptedEvent()
        {
        }
    }
}
