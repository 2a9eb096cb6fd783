/*
 * Base for assignee-change notifications that stores the old and new assignee, either of which may
 * be null. The acting user goes to the base as the named argument originUser, so
 * originAutomationRun keeps its null default.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public abstract class TicketNotificationWithAssigneeUpdated : TicketNotification
    {
        protected TicketNotificationWithAssigneeUpdated(NotificationType type, ImportanceType importanceType, User recipient,
            Ticket ticket, User originUser, User oldAssignee, User newAssignee)
            : base(type, importanceType, recipient, ticket, originUser: originUser)
        {
            OldAssignee = oldAssignee;
            NewAssignee = newAssignee;
        }

        protected TicketNotificationWithAssigneeUpdated()
        {
        }

        public virtual User NewAssignee { get; private set; }

        public virtual User OldAssignee { get; private set; }
    }
}
