/*
 * Defines a domain event for a step on a ticket's approval path, plus a snapshot type that
 * describes one approver position before and after the change. All properties of both types have
 * public setters.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Tickets.DomainEvents
{
    /// <summary>
    /// One position on the path: its order, the approver id if there is one, whether the message
    /// was sent, and the result.
    /// </summary>
    public class TicketApprovePathEventPositionSnapshot
    {
        public int Order { get; set; }
        public int? ApproverId { get; set; }
        public bool MessageHasBeenSent { get; set; }
        public ApprovalResultType Result { get; set; }
    }

    public class TicketApprovePathEvent : IDomainEvent
    {
        /// <summary>
        /// The constructor leaves OldPosition and NewPosition null, so callers that need them must
        /// assign them afterwards.
        /// </summary>
        public TicketApprovePathEvent(Guid ticketEventId, TicketApprovePathEventTypeEnum type,
            Guid? finalDecisionTicketEventId, OriginSnapshot origin)
        {
            TicketEventId = ticketEventId;
            Type = type;
            FinalDecisionTicketEventId = finalDecisionTicketEventId;
            Origin = origin;
        }

        public Guid TicketEventId { get; set; }
        public Guid? FinalDecisionTicketEventId { get; set; }
        public TicketApprovePathEventTypeEnum Type { get; set; }
        public OriginSnapshot Origin { get; set; }
        public TicketApprovePathEventPositionSnapshot OldPosition { get; set; }
        public TicketApprovePathEventPositionSnapshot NewPosition { get; set; }
    }
}
