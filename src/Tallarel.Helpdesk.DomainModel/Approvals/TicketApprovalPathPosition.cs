/*
 * Records one position on a ticket's approval path: whether its message was sent, its result and a
 * row version. ApprovalResultType runs from Pending = 1 to NoDecision = 4, so 0 is no member.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using System;

namespace Tallarel.Helpdesk.DomainModel.Approvals
{
    public class TicketApprovalPathPosition : ApprovalTemplatePositionBase
    {
        public const int MAX_PATH_POSITION_COUNT = 20;
        /// <summary>Assigned by the store: the key, so that Order stays a column the handlers may change.</summary>
        public int Id { get; private set; }
        public Guid TicketId { get; set; }
        public virtual Ticket Ticket { get; set; }
        public bool MessageHasBeenSent { get; set; }
        public ApprovalResultType Result { get; set; }

        /// <summary>
        /// Has a private setter, so code outside this class can only read it.
        /// </summary>
        public string RowVersion { get; private set; }

        public string Hint { get; set; }
    }

    public enum ApprovalResultType : byte
    {
        Pending = 1,
        Accepted,
        Rejected,
        NoDecision
    }
}
