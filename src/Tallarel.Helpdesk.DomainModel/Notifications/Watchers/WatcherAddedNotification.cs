/*
 * Watcher notification with its type fixed to WatcherAdded_NewWatcher. WatcherNotification files
 * it under Watchers with Information importance.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Watchers
{
    public class WatcherAddedNotification : WatcherNotification
    {
        public WatcherAddedNotification(User originUser, User recipient, Ticket watchedTicket)
            : base(NotificationType.WatcherAdded_NewWatcher, originUser, recipient, watchedTicket)
        {
        }

        protected WatcherAddedNotification()
        {
        }
    }
}
