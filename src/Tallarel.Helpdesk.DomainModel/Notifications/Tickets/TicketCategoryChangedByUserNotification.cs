/*
 * Notification about a ticket category change made by a user. It carries the category-change
 * event, has Information importance fixed, and takes its notification type from the caller.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public class TicketCategoryChangedByUserNotification : TicketNotificationWithTicketEvent
    {
        /// <summary>
        /// Passes null as the origin automation run, so originUser alone identifies where the
        /// change came from.
        /// </summary>
        public TicketCategoryChangedByUserNotification(NotificationType type, User recipient, Ticket ticket, User originUser, TicketCategoryChangedEvent ticketEvent)
            : base(type, ImportanceType.Information, recipient, ticket, default, originUser, ticketEvent)
        {
        }

        protected TicketCategoryChangedByUserNotification()
        {
        }
    }
}
