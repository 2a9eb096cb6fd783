/*
 * Records the replacement of a ticket approver. targetUser goes to the approval base class with
 * the TicketApproverChanged type and the current time, and the approver being replaced is kept in
 * OldApprover.
 */
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents.Base;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketApproverChangedEvent : ATicketApprovalEventWithTargetUser
    {
        public TicketApproverChangedEvent(Origin origin, Ticket ticket, User targetUser, User oldApprover)
            : base(origin, ticket, targetUser, TicketEventType.TicketApproverChanged, SystemTime.UtcNow)
        {
            OldApprover = oldApprover;
        }

        protected TicketApproverChangedEvent()
        {
        }
    }
}
