/*
 * Notifies that an automation run changed a ticket's subject. TicketNotificationWithTicketEvent
 * receives, by position, the run, a null origin user and the TicketSubjectChangedEvent.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public class TicketSubjectChangedByAutomationNotification : TicketNotificationWithTicketEvent
    {
        public TicketSubjectChangedByAutomationNotification(NotificationType type, User recipient, Ticket ticket,
            AutomationRun originAutomationRun, TicketSubjectChangedEvent ticketEvent)
            : base(type, ImportanceType.Information, recipient, ticket, originAutomationRun, null, ticketEvent)
        {
        }

        protected TicketSubjectChangedByAutomationNotification()
        {
        }
    }
}
