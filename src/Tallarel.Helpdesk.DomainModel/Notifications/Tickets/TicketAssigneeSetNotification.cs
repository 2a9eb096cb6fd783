/*
 * Notifies at Information importance that a ticket got an assignee. OldAssignee is passed as null,
 * so only the new assignee and the acting user are stored.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public class TicketAssigneeSetNotification : TicketNotificationWithAssigneeUpdated
    {
        public TicketAssigneeSetNotification(NotificationType type, User recipient, Ticket ticket, User originUser,
            User newAssignee) : base(type, ImportanceType.Information, recipient, ticket, originUser, null, newAssignee)
        {
        }

        protected TicketAssigneeSetNotification()
        {
        }
    }
}
