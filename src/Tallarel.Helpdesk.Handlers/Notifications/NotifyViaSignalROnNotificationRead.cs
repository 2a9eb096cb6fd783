/*
 * Forwards each NotificationRead domain event to SignalR as a NotificationReadEvent, built from
 * its origin, recipient id and notification id.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Notifications.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Notifications;

namespace Tallarel.Helpdesk.Handlers.Notifications
{
    /// <summary>
    /// Tells the recipient's browsers that a notification of hers is read.
    /// </summary>
    public class NotifyViaSignalROnNotificationRead : IHandle<NotificationRead>
    {
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnNotificationRead(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(NotificationRead domainEvent)
        {
            // The origin is passed through untouched from the domain event, and no notification
            // type goes with it.
            _signalRContext.TrigerEvent(new NotificationReadEvent(domainEvent.Origin, domainEvent.UserId, domainEvent.NotificationId));
        }
    }
}
