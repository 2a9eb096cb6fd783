/*
 * Notifies a recipient, marked attention required, that assigning a ticket failed. It stores
 * nothing beyond the ticket data copied by the base.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public class TicketAssignmentFailedNotification : TicketNotification
    {
        public TicketAssignmentFailedNotification(NotificationType type, User recipient, Ticket ticket)
            : base(type, ImportanceType.AttentionRequired, recipient, ticket)
        {
        }

        protected TicketAssignmentFailedNotification()
        {
        }
    }
}
