/*
 * Extends TicketNotification with a single Assignee and passes no origin user or automation run,
 * so both stay null for its subclasses.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public abstract class TicketNotificationWithAssignee : TicketNotification
    {
        protected TicketNotificationWithAssignee(NotificationType type, ImportanceType importanceType, User recipient,
            Ticket ticket, User assignee)
            : base(type, importanceType, recipient, ticket)
        {
            Assignee = assignee;
        }

        protected TicketNotificationWithAssignee()
        {
        }

        public virtual User Assignee { get; private set; }
    }
}
