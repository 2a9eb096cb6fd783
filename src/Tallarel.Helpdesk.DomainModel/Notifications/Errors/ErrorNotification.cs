/*
 * Abstract base that files a notification under the Errors subject. Each shown subclass fixes its
 * own type and passes Error importance.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Errors
{
    public abstract class ErrorNotification : Notification
    {
        protected ErrorNotification(NotificationType type, ImportanceType importanceType, User recipient)
            : base(NotificationSubjectType.Errors, type, importanceType, recipient)
        {
        }
        protected ErrorNotification()
        {
        }
    }
}
