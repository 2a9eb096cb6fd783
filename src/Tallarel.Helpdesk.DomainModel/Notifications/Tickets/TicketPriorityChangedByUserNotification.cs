/*
 * Notification about a ticket priority change made by a user. It carries the priority-change
 * event, has Information importance fixed, and takes its notification type from the caller.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public class TicketPriorityChangedByUserNotification : TicketNotificationWithTicketEvent
    {
        /// <summary>
        /// Passes null as the origin automation run, so originUser alone identifies where the
        /// change came from.
        /// </summary>
        public TicketPriorityChangedByUserNotification(NotificationType type, User recipient, Ticket ticket, User originUser, TicketPriorityChangedEvent ticketPriority)
            : base(type, ImportanceType.Information, recipient, ticket, default, originUser, ticketPriority)
        {
        }

        protected TicketPriorityChangedByUserNotification()
        {
        }
    }
}
