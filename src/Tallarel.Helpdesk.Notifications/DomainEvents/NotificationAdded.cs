using System;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.Helpdesk.DomainModel.Notifications;

namespace Tallarel.Helpdesk.Notifications.DomainEvents
{
    /// <summary>
    /// Raised when a notification is stored for its recipient; it carries the notification's id and
    /// type, not the notification.
    /// </summary>
    public class NotificationAdded : IDomainEvent
    {
        public NotificationAdded()
        {
        }

        public NotificationAdded(Notification notification, OriginSnapshot origin)
        {
            NotificationId = notification.Id;
            NotificationType = notification.Type;
            UserId = notification.RecipientId;
            Origin = origin;
        }

        public Guid NotificationId { get; private set; }

        public NotificationType NotificationType { get; private set; }

        public OriginSnapshot Origin { get; private set; }

        public int UserId { get; private set; }
    }
}
