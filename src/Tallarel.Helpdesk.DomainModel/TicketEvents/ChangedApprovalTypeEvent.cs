/*
 * Records a change of a ticket's approval path type as a ChangedApprovalType event. It is stamped
 * with SystemTime.UtcNow, keeps both the new and the old path type, and is flagged to affect the
 * end user's last-update date.
 */
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class ChangedApprovalTypeEvent : TicketEvent
    {
        public ChangedApprovalTypeEvent(Origin origin, Ticket ticket, ApprovalPathTypeEnum newApprovalPathType, ApprovalPathTypeEnum oldApprovalPathType)
            : base(origin, ticket, SystemTime.UtcNow, TicketEventType.ChangedApprovalType, true)
        {
            NewApprovalPathType = newApprovalPathType;
            OldApprovalPathType = oldApprovalPathType;
        }

        protected ChangedApprovalTypeEvent()
        {
        }
    }
}
