/*
 * Base for ticket notifications. It copies the ticket's display id, subject and deleted flag into
 * its own properties instead of referencing the Ticket, and optionally records an originating
 * automation run and an acting user.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public abstract class TicketNotification : Notification
    {
        protected TicketNotification(NotificationType type, ImportanceType importanceType, User recipient,
            Ticket ticket, AutomationRun originAutomationRun = null, User originUser = null)
            : base(NotificationSubjectType.Tickets, type, importanceType, recipient)
        {
            // ticket must be non-null, since its fields are read here. Only TicketDeleted has a
            // public setter, so it can be updated after creation.
            TicketDisplayId = ticket.DisplayId;
            TicketSubject = ticket.Subject;
            TicketDeleted = ticket.Deleted;
            AutomationRun = originAutomationRun;
            OriginUser = originUser;
        }

        protected TicketNotification()
        {
        }

        public bool TicketDeleted { get; set; }

        public int TicketDisplayId { get; private set; }

        public string TicketSubject { get; private set; }

        public virtual AutomationRun AutomationRun { get; private set; }

        public virtual User OriginUser { get; private set; }
    }
}
