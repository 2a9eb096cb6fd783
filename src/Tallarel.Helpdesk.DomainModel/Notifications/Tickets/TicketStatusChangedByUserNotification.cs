/*
 * Notifies that a user changed a ticket's status and stores the old and new TicketStatus. The
 * acting user goes to the base as originUser, so AutomationRun stays null.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public class TicketStatusChangedByUserNotification : TicketNotification
    {
        public TicketStatusChangedByUserNotification(NotificationType type, User recipient, Ticket ticket,
            User originUser, TicketStatus oldStatus, TicketStatus newStatus)
            : base(type, ImportanceType.Information, recipient, ticket, originUser: originUser)
        {
            OldStatus = oldStatus;
            NewStatus = newStatus;
        }

        protected TicketStatusChangedByUserNotification()
        {
        }

        public TicketStatus NewStatus { get; private set; }

        public TicketStatus OldStatus { get; private set; }
    }
}
