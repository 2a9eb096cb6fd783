/*
 * Records that a decision on a ticket was withdrawn. It is stamped with the current time and
 * flagged to affect the end user's last-update date.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketDecisionWithdrawnEvent : TicketEvent
    {
        public TicketDecisionWithdrawnEvent(Origin origin, Ticket ticket)
            : base(origin, ticket, TicketEventType.TicketDecisionWithdrawn, true)
        {
        }

        protected TicketDecisionWithdrawnEvent()
        {
        }
    }
}
