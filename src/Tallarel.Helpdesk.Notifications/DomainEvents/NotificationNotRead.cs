/*
 * Carries the recipient's id, the notification's id and the origin of a notification marked as not
 * read again.
 */
using System;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.Notifications.DomainEvents
{
    /// <summary>
    /// Raised when a notification is marked not read again for its recipient.
    /// </summary>
    public class NotificationNotRead : IDomainEvent
    {
        /// <summary>
        /// Leaves every property at its default value.
        /// </summary>
        public NotificationNotRead()
        {
        }

        /// <summary>
        /// Stores the arguments as given, without checks.
        /// </summary>
        public NotificationNotRead(int userId, Guid notificationId, OriginSnapshot origin)
        {
            UserId = userId;
            NotificationId = notificationId;
            Origin = origin;
        }

        public Guid NotificationId { get; private set; }

        public OriginSnapshot Origin { get; private set; }

        public int UserId { get; private set; }
    }
}
