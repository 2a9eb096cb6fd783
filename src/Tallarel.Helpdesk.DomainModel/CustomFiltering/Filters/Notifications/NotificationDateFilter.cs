/*
 * Notification filter holding a relative date range, reported as the Notification subject with the
 * Date sub-type. DateFilterTypeExtensions.GetSinceDate can turn the stored value into a starting
 * instant.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Notifications
{
    public class NotificationDateFilter : Filter
    {
        public DateFilterType DateFilterType { get; private set; }
        public override FilterType FilterType => new FilterType(NotificationFilterType.Date);

        public NotificationDateFilter(DateFilterType dateFilterType)
        {
            DateFilterType = dateFilterType;
        }

        // ReSharper disable once UnusedMember.Local
        // ReSharper disable once ArrangeTypeModifiers
        protected NotificationDateFilter()
        {
        }
    }
}
