/*
 * Converts a watcher notification to its REST resource. After the generic conversion, it adds the
 * originating user and details taken from the watched ticket.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.Watchers
{
    using DomainModel.Notifications.Watchers;
    using HelpDesk.Domain.Model.Users.Rest;
    using RestModels.Resources.Notifications.Watchers;

    public static class WatcherNotificationPresenter
    {
        public static RestModels.Resources.Notifications.Watchers.WatcherNotification ToRest(this DomainModel.Notifications.Watchers.WatcherNotification notification)
        {
            var result = notification.ToRest<DomainModel.Notifications.Watchers.WatcherNotification, RestModels.Resources.Notifications.Watchers.WatcherNotification>();
            result.OriginUser = notification.OriginUser.ToRest();
            // The subject, display id and deleted flag are copied as raw values from WatchedTicket
            // rather than as a ticket resource, so WatchedTicket must be non-null.
            result.TicketSubject = notification.WatchedTicket.Subject;
            result.TicketDisplayId = notification.WatchedTicket.DisplayId;
            result.TicketDeleted = notification.WatchedTicket.Deleted;
            return result;
        }
    }
}
