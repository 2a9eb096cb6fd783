/*
 * Records an approver's decision on a ticket as an ApproverDecisionTaken event. The approver and
 * the caller-supplied timestamp go to the approval base class, and the Accepted property stores
 * the decision flag passed in.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents.Base;
using Tallarel.Helpdesk.DomainModel.Users;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class ApproverDecisionTakenEvent : ATicketApprovalEventWithTargetUser
    {
        public ApproverDecisionTakenEvent(Origin origin, Ticket ticket, User approver, bool accepted, DateTime creationDate)
            : base(origin, ticket, approver, TicketEventType.ApproverDecisionTaken, creationDate)
        {
            Accepted = accepted;
        }

        protected ApproverDecisionTakenEvent()
        {
        }
    }
}
