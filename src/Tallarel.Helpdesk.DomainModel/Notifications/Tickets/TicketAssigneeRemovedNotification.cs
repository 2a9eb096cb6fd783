/*
 * Notifies, marked attention required, that a ticket lost its assignee. It keeps the old assignee
 * and the acting user, and passes null as the new assignee.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public class TicketAssigneeRemovedNotification : TicketNotificationWithAssigneeUpdated
    {
        public TicketAssigneeRemovedNotification(NotificationType type, User recipient, Ticket ticket, User originUser,
            User oldAssignee) : base(type, ImportanceType.AttentionRequired, recipient, ticket, originUser, oldAssignee,
            null)
        {
        }

        protected TicketAssigneeRemovedNotification()
        {
        }
    }
}
