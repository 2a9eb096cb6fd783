/*
 * Notifies that a user changed a ticket's subject. TicketNotificationWithTicketEvent receives, by
 * position, a null automation run, the acting user and the TicketSubjectChangedEvent.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public class TicketSubjectChangedByUserNotification : TicketNotificationWithTicketEvent
    {
        public TicketSubjectChangedByUserNotification(NotificationType type, User recipient, Ticket ticket,
            User originUser, TicketSubjectChangedEvent ticketEvent)
            : base(type, ImportanceType.Information, recipient, ticket, null, originUser, ticketEvent)
        {
        }

        protected TicketSubjectChangedByUserNotification()
        {
        }
    }
}
