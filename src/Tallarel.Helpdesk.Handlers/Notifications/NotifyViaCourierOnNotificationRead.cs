using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Notifications.DomainEvents;
using Tallarel.Helpdesk.Tickets.Remote;

namespace Tallarel.Helpdesk.Handlers.Notifications
{
    /// <summary>
    /// Tells nVision that the recipient read a notification, so its agent stops showing it.
    /// </summary>
    public class NotifyViaCourierOnNotificationRead : IHandle<NotificationRead>
    {
        private readonly ITicketsRemoteModule _ticketsRemoteModule;

        public NotifyViaCourierOnNotificationRead(ITicketsRemoteModule ticketsRemoteModule)
        {
            _ticketsRemoteModule = ticketsRemoteModule;
        }

        public void Handle(NotificationRead domainEvent)
        {
            _ticketsRemoteModule.NotificationRead(domainEvent.UserId, domainEvent.NotificationId.ToString());
        }
    }
}
