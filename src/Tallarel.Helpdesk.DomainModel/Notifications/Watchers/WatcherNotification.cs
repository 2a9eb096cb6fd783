using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Notifications;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Watchers
{
    /// <summary>
    /// A notification about a watcher on a ticket, always of Information importance.
    /// </summary>
    public abstract class WatcherNotification : Notification
    {
        public WatcherNotification(NotificationType notificationType, User originUser, User recipient, Ticket watchedTicket) 
            : base(NotificationSubjectType.Watchers, notificationType, ImportanceType.Information, recipient)
        {
            OriginUser = originUser;
            WatchedTicket = watchedTicket;
        }

        protected WatcherNotification()
        {
        }

        #region Properties

        /// <summary>
        /// Represents the user responsible for adding the watcher that triggered the notification.
        /// In scenarios involving automation, this property will be set to null.
        /// </summary>
        public virtual User OriginUser { get; private set; }

        public virtual Ticket WatchedTicket { get; private set; }

        #endregion Properties
    }
}
