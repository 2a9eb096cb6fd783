/*
 * Converts a service-level metric overrun notification to its REST resource. The metric name,
 * ticket subject, display id, deleted flag and resolve type are copied onto the result of the
 * generic conversion.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.NotificationsPresenters.ServiceLevelAgreements
{
    using DomainModel.Notifications.ServiceLevelAgreements;
    using RestModels.Resources.Notifications.ServiceLevelAgreements;

    public static class MetricOverRunNotificationPresenter
    {
        public static RestModels.Resources.Notifications.ServiceLevelAgreements.MetricOverRunNotification ToRest(this DomainModel.Notifications.ServiceLevelAgreements.MetricOverRunNotification notification)
        {
            // Both types are fully qualified because the REST namespace is imported as well and
            // holds a class of the same name.
            var result = notification.ToRest<DomainModel.Notifications.ServiceLevelAgreements.MetricOverRunNotification, RestModels.Resources.Notifications.ServiceLevelAgreements.MetricOverRunNotification>();

            result.MetricName = notification.MetricName;
            result.TicketSubject = notification.TicketSubject;
            result.TicketDisplayId = notification.TicketDisplayId;
            result.TicketDeleted = notification.TicketDeleted;
            result.ResolveType = notification.ResolveType;

            return result;
        }
    }
}
