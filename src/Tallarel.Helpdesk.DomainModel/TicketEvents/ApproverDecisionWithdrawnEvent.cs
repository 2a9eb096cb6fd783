/*
 * Records the withdrawal of an approver's decision as an ApproverDecisionWithdrawn event. The
 * approver and the caller-supplied timestamp go to the approval base class, and Accepted stores
 * whatever flag the caller passes.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents.Base;
using Tallarel.Helpdesk.DomainModel.Users;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class ApproverDecisionWithdrawnEvent : ATicketApprovalEventWithTargetUser
    {
        public ApproverDecisionWithdrawnEvent(Origin origin, Ticket ticket, User approver, bool accepted, DateTime creationDate)
            : base(origin, ticket, approver, TicketEventType.ApproverDecisionWithdrawn, creationDate)
        {
            Accepted = accepted;
        }

        protected ApproverDecisionWithdrawnEvent()
        {
        }
    }
}
