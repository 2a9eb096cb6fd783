/*
 * Notification filter holding one notification subject type, reported under the Subject sub-type
 * of NotificationFilterType. That sub-type is separate from FilterType.Subject, which is
 * Notification here. Only the public constructor sets the value.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
using Tallarel.Helpdesk.DomainModel.Notifications;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Notifications
{
    public class NotificationSubjectFilter : Filter
    {
        public override FilterType FilterType => new FilterType(NotificationFilterType.Subject);
        public NotificationSubjectType NotificationSubjectType { get; private set; }

        public NotificationSubjectFilter(NotificationSubjectType notificationSubjectType)
        {
            NotificationSubjectType = notificationSubjectType;
        }

        // ReSharper disable once UnusedMember.Local
        // ReSharper disable once ArrangeTypeModifiers
        protected NotificationSubjectFilter()
        {
        }
    }
}
