/*
 * Forwards each NotificationNotRead domain event to SignalR as a NotificationNotReadEvent. It is
 * built from the event's origin, recipient id and notification id, with nothing else read.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Notifications.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Notifications;

namespace Tallarel.Helpdesk.Handlers.Notifications
{
    /// <summary>
    /// Tells the recipient's browsers that a notification of hers is not read again.
    /// </summary>
    public class NotifyViaSignalROnNotificationNotRead : IHandle<NotificationNotRead>
    {
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnNotificationNotRead(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(NotificationNotRead domainEvent)
        {
            // Unlike the added event, no notification type is passed; only the id tells which
            // notification changed.
            _signalRContext.TrigerEvent(new NotificationNotReadEvent(domainEvent.Origin, domainEvent.UserId, domainEvent.NotificationId));
        }
    }
}
