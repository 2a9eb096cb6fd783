/*
 * Notifies that an automation run changed a ticket's status and stores the old and new
 * TicketStatus. The run goes to the base as the named argument originAutomationRun, so OriginUser
 * stays null.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public class TicketStatusChangedByAutomationNotification : TicketNotification
    {
        public TicketStatusChangedByAutomationNotification(NotificationType type, User recipient, Ticket ticket,
            AutomationRun originAutomationRun, TicketStatus oldStatus, TicketStatus newStatus)
            : base(type, ImportanceType.Information, recipient, ticket, originAutomationRun: originAutomationRun)
        {
            OldStatus = oldStatus;
            NewStatus = newStatus;
        }

        protected TicketStatusChangedByAutomationNotification()
        {
        }

        public TicketStatus NewStatus { get; private set; }

        public TicketStatus OldStatus { get; private set; }
    }
}
