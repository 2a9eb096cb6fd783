/*
 * Adds the triggering ticket event to a ticket notification, while the origin automation run and
 * origin user pass through unchanged to TicketNotification. The category and priority change
 * notifications derive from this class, and each supplies only one of the two origins.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public abstract class TicketNotificationWithTicketEvent : TicketNotification
    {
        /// <summary>
        /// Either origin may be null, and the derived constructors pass default for whichever
        /// origin does not apply.
        /// </summary>
        protected TicketNotificationWithTicketEvent(NotificationType type, ImportanceType importanceType, User recipient, Ticket ticket, AutomationRun originAutomationRun, User originUser, TicketEvent ticketEvent)
            : base (type, importanceType, recipient, ticket, originAutomationRun, originUser)
        {
            TicketEvent = ticketEvent;
        }

        protected TicketNotificationWithTicketEvent()
        {
        }

        #region Properties

        /// <summary>
        /// Represents the ticket event that triggered the notification.
        /// </summary>
        public virtual TicketEvent TicketEvent { get; private set; }

        #endregion Properties
    }
}
