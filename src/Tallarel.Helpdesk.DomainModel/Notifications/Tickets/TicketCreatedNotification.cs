/*
 * Notifies that a ticket was created. The base stores the assignee, and this class adds the
 * requester and the creator as separate users.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public class TicketCreatedNotification : TicketNotificationWithAssignee
    {
        public TicketCreatedNotification(NotificationType type, User recipient, Ticket ticket, User assignee, User requester, User creator) 
            : base(type, ImportanceType.Information, recipient, ticket, assignee)
        {
            Requester = requester;
            Creator = creator;
        }

        protected TicketCreatedNotification()
        {
        }

        public virtual User Creator { get; private set; }

        public virtual User Requester { get; private set; }
    }
}
