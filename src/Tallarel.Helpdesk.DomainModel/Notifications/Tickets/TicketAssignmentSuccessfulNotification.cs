/*
 * Notifies a recipient at Information importance that a ticket was assigned, keeping the resulting
 * assignee through TicketNotificationWithAssignee.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public class TicketAssignmentSuccessfulNotification : TicketNotificationWithAssignee
    {
        public TicketAssignmentSuccessfulNotification(NotificationType type, User recipient, Ticket ticket,
            User assignee) : base(type, ImportanceType.Information, recipient, ticket, assignee)
        {
        }

        protected TicketAssignmentSuccessfulNotification()
        {
        }
    }
}
