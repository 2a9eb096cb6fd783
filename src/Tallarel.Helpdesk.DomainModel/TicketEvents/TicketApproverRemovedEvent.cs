/*
 * Records that an approver was removed from a ticket. The removed user, the TicketApproverRemoved
 * type and SystemTime.UtcNow are passed to the approval base class, which takes a target user.
 */
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents.Base;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketApproverRemovedEvent : ATicketApprovalEventWithTargetUser
    {
        public TicketApproverRemovedEvent(Origin origin, Ticket ticket, User targetUser)
            : base(origin, ticket, targetUser, TicketEventType.TicketApproverRemoved, SystemTime.UtcNow)
        {
        }

        protected TicketApproverRemovedEvent()
        {
        }
    }
}
