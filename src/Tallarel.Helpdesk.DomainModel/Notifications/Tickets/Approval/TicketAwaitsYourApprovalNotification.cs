/*
 * Tells a recipient that a ticket awaits their approval, marked attention required. The base
 * copies the ticket's display id, subject and deleted flag.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets.Approval
{
    public class TicketAwaitsYourApprovalNotification : TicketNotification
    {
        public TicketAwaitsYourApprovalNotification(User recipient, Ticket ticket)
            : base(NotificationType.TicketAwaitsYourApproval, ImportanceType.AttentionRequired, recipient, ticket)
        {
        }

        protected TicketAwaitsYourApprovalNotification()
        {
        }
    }
}
