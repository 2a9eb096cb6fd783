/*
 * Notification about a ticket category change made by an automation run. It carries the
 * category-change event, has Information importance fixed, and takes its notification type from
 * the caller.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public class TicketCategoryChangedByAutomationNotification : TicketNotificationWithTicketEvent
    {
        /// <summary>
        /// Passes null as the origin user, so the automation run alone identifies where the change
        /// came from.
        /// </summary>
        public TicketCategoryChangedByAutomationNotification(NotificationType type, User recipient, Ticket ticket, AutomationRun originAutomationRun, TicketCategoryChangedEvent ticketEvent)
            : base(type, ImportanceType.Information, recipient, ticket, originAutomationRun, default, ticketEvent)
        {
        }

        protected TicketCategoryChangedByAutomationNotification()
        {
        }
    }
}
