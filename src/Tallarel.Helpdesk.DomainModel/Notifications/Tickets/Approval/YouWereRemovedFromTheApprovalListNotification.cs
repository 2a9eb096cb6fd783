/*
 * Tells a recipient, marked attention required, that they were removed from a ticket's approval
 * list. Unlike the combined variant, it does not report a withdrawn decision.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets.Approval
{
    public class YouWereRemovedFromTheApprovalListNotification : TicketNotification
    {
        public YouWereRemovedFromTheApprovalListNotification(User recipient, Ticket ticket)
            : base(NotificationType.YouWereRemovedFromTheApprovalList, ImportanceType.AttentionRequired, recipient,
                ticket)
        {
        }

        protected YouWereRemovedFromTheApprovalListNotification()
        {
        }
    }
}
