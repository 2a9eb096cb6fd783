/*
 * Forwards each NotificationAdded domain event to SignalR as a NotificationAddedEvent. It carries
 * the event's origin, recipient id, notification type and id, with no lookup in between.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Notifications.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Notifications;

namespace Tallarel.Helpdesk.Handlers.Notifications
{
    /// <summary>
    /// Tells the recipient's browsers of a new notification, in her own NotificationAdded group.
    /// </summary>
    public class NotifyViaSignalROnNotificationAdded : IHandle<NotificationAdded>
    {
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnNotificationAdded(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(NotificationAdded domainEvent)
        {
            // One SignalR event per domain event. Origin comes first, then user, type and
            // notification id.
            _signalRContext.TrigerEvent(new NotificationAddedEvent(domainEvent.Origin, domainEvent.UserId, domainEvent.NotificationType, domainEvent.NotificationId));
        }
    }
}
