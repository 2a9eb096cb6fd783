/*
 * Records that an approver was added to a ticket. The approver, the TicketApproverAdded type and
 * the current SystemTime.UtcNow are handed to the approval base class, which takes a target user.
 */
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents.Base;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketApproverAddedEvent : ATicketApprovalEventWithTargetUser
    {
        public TicketApproverAddedEvent(Origin origin, Ticket ticket, User approver)
            : base(origin, ticket, approver, TicketEventType.TicketApproverAdded, SystemTime.UtcNow)
        {
        }

        protected TicketApproverAddedEvent()
        {
        }
    }
}
