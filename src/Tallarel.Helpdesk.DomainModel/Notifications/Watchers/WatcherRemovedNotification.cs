/*
 * Watcher notification with its type fixed to WatcherRemoved_OldWatcher. WatcherNotification files
 * it under Watchers with Information importance.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Watchers
{
    public class WatcherRemovedNotification : WatcherNotification
    {
        public WatcherRemovedNotification(User originUser, User recipient, Ticket watchedTicket) 
            : base(NotificationType.WatcherRemoved_OldWatcher, originUser, recipient, watchedTicket)
        {
        }

        protected WatcherRemovedNotification()
        {
        }
    }
}
