/*
 * Base for approval events that name an approver; it passes the caller's creation date, the event
 * type and true to TicketEvent, then stores the approver.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents.Base
{
    public abstract class ATicketApprovalEventWithTargetUser : TicketEvent
    {
        public ATicketApprovalEventWithTargetUser(Origin origin, Ticket ticket, User approver, TicketEventType eventType, DateTime creationDate)
            : base(origin, ticket, creationDate, eventType, true)
        {
            Approver = approver;
        }

        protected ATicketApprovalEventWithTargetUser() { }
    }
}
