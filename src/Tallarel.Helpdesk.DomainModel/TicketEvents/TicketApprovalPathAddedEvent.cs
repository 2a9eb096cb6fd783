/*
 * Records that an approval path was added to a ticket. It is stamped explicitly with
 * SystemTime.UtcNow and flagged to affect the end user's last-update date.
 */
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketApprovalPathAddedEvent : TicketEvent
    {
        public TicketApprovalPathAddedEvent(Origin origin, Ticket ticket)
            : base(origin, ticket, SystemTime.UtcNow, TicketEventType.TicketApprovalPathAdded, true)
        {
        }

        protected TicketApprovalPathAddedEvent()
        {
        }
    }
}
