/*
 * Notifies that a ticket moved from one assignee to another, passing the old and new assignees and
 * the acting user to the base. The caller chooses the NotificationType.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public class TicketAssigneeChangedNotification : TicketNotificationWithAssigneeUpdated
    {
        public TicketAssigneeChangedNotification(NotificationType type, User recipient, Ticket ticket, User originUser,
            User oldAssignee, User newAssignee) : base(type, ImportanceType.Information, recipient, ticket, originUser,
            oldAssignee, newAssignee)
        {
        }

        protected TicketAssigneeChangedNotification()
        {
        }
    }
}
