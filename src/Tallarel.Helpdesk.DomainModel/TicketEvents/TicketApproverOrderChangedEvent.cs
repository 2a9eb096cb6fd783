/*
 * Records that the order of a ticket's approvers changed. It carries no approver data, is stamped
 * with SystemTime.UtcNow and is flagged to affect the end user's last-update date.
 */
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketApproverOrderChangedEvent : TicketEvent
    {
        public TicketApproverOrderChangedEvent(Origin origin, Ticket ticket)
            : base(origin, ticket, SystemTime.UtcNow, TicketEventType.TicketApproverOrderChanged, true)
        {
        }

        protected TicketApproverOrderChangedEvent()
        {
        }
    }
}
