/*
 * Records that a ticket's approval path was deleted. It is stamped explicitly with
 * SystemTime.UtcNow and flagged to affect the end user's last-update date.
 */
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketApprovalPathDeletedEvent : TicketEvent
    {
        public TicketApprovalPathDeletedEvent(Origin origin, Ticket ticket)
            : base(origin, ticket, SystemTime.UtcNow, TicketEventType.TicketApprovalPathDeleted, true)
        {
        }

        protected TicketApprovalPathDeletedEvent()
        {
        }
    }
}
