/*
 * Carries which recipient read which notification and the origin of that action. The
 * three-argument constructor fills all of them; the parameterless one leaves them unset. The
 * private setters keep outside code from changing them.
 */
using System;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.Notifications.DomainEvents
{
    /// <summary>
    /// Raised when a notification is marked read for its recipient.
    /// </summary>
    public class NotificationRead : IDomainEvent
    {
        public NotificationRead()
        {
        }

        public NotificationRead(int userId, Guid notificationId, OriginSnapshot origin)
        {
            UserId = userId;
            NotificationId = notificationId;
            Origin = origin;
        }

        public Guid NotificationId { get; private set; }

        public OriginSnapshot Origin { get; private set; }

        /// <summary>
        /// The recipient's id, which the handlers pass on as the user to tell.
        /// </summary>
        public int UserId { get; private set; }
    }
}
