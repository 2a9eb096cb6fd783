/*
 * Notifies about a ticket's requester changing and stores the old and new requester. The acting
 * user goes to the base as the named argument originUser, so AutomationRun stays null.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public class TicketRequesterChangedNotification : TicketNotification
    {
        public TicketRequesterChangedNotification(NotificationType type, User recipient, Ticket ticket, User originUser,
            User oldRequester, User newRequester)
            : base(type, ImportanceType.Information, recipient, ticket, originUser: originUser)
        {
            OldRequester = oldRequester;
            NewRequester = newRequester;
        }

        protected TicketRequesterChangedNotification()
        {
        }

        public virtual User NewRequester { get; private set; }

        public virtual User OldRequester { get; private set; }
    }
}
