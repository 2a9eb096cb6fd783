/*
 * Counts how many notifications match each filter in one filter group and returns pairs of filter
 * id and count. The constructor only stores the repository, conditions, active filters and group,
 * and BuildStats does all the work when it is called. Items come from
 * FilteringItemsForStatsService, which is given the group's notification filter type. They are
 * then grouped or counted per filter, depending on that type. Date filters get their predicate
 * from GetFilterFunc.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Notifications;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.HelpDesk.App.Service.Automation.CustomFiltering.Stats
{
    /// <summary>
    /// Each instance serves one filter group, and each call to BuildStats queries the repository
    /// again.
    /// </summary>
    public class NotificationFilterStatsBuilder : IFilterStatsBuilder
    {
        private readonly IEnumerable<Expression<Func<Notification, bool>>> _conditions;
        private readonly CultureInfo _cultureInfo;
        private readonly KeyValuePair<FilterType, List<Filter>> _filterGroup;
        private readonly IEnumerable<IFilter<Notification>> _filters;
        private readonly Helpdesk.Notifications.INotificationRepository _notificationRepository;
        private readonly TimeZoneInfo _timeZone;

        public NotificationFilterStatsBuilder(Helpdesk.Notifications.INotificationRepository notificationRepository,
            IEnumerable<Expression<Func<Notification, bool>>> conditions, IEnumerable<IFilter<Notification>> filters,
            KeyValuePair<FilterType, List<Filter>> filterGroup, TimeZoneInfo timeZone, CultureInfo cultureInfo)
        {
            _notificationRepository = notificationRepository;
            _conditions = conditions;
            _filters = filters;
            _filterGroup = filterGroup;
            _timeZone = timeZone;
            _cultureInfo = cultureInfo;
        }

        public IEnumerable<KeyValuePair<Guid, int>> BuildStats()
        {
            switch (_filterGroup.Key.NotificationFilterType)
            {
                case NotificationFilterType.Subject:
                    // Items are grouped by subject once, so each subject filter needs only a
                    // dictionary lookup rather than its own count.
                    var subjectStats =
                        new FilteringItemsForStatsService<Notification>(_notificationRepository)
                            .GetItems(_conditions, _filters, NotificationFilterType.Subject)
                            .GroupBy(n => n.Subject)
                            .Select(grouping => new
                            {
                                grouping.Key,
                                Count = grouping.Count()
                            })
                            .ToDictionary(grouping => grouping.Key, grouping => grouping.Count);

                    // A subject filter with no matching items gets 0. For example, with two items
                    // of subject A and filters for A and B, A's filter maps to 2 and B's to 0. Two
                    // filters with the same Id make ToDictionary throw.
                    return _filterGroup.Value.OfType<NotificationSubjectFilter>().ToDictionary(f => f.Id,
                        f => subjectStats.ContainsKey(f.NotificationSubjectType)
                            ? subjectStats[f.NotificationSubjectType]
                            : 0);

                case NotificationFilterType.Importance:
                    var importanceStats =
                        new FilteringItemsForStatsService<Notification>(_notificationRepository)
                            .GetItems(_conditions, _filters, NotificationFilterType.Importance)
                            .GroupBy(n => n.ImportanceType)
                            .Select(grouping => new
                            {
                                grouping.Key,
                                Count = grouping.Count()
                            })
                            .ToDictionary(grouping => grouping.Key, grouping => grouping.Count);

                    return _filterGroup.Value.OfType<NotificationImportanceFilter>().ToDictionary(f => f.Id,
                        f => importanceStats.ContainsKey(f.ImportanceType)
                            ? importanceStats[f.ImportanceType]
                            : 0);

                case NotificationFilterType.Date:
                    // Date ranges are nested, because each one takes every item created on or
                    // after its since date, so items are not grouped here and each filter counts
                    // them separately.
                    var dateStats =
                        new FilteringItemsForStatsService<Notification>(_notificationRepository)
                            .GetItems(_conditions, _filters, NotificationFilterType.Date);

                    return _filterGroup.Value.OfType<NotificationDateFilter>().ToDictionary(f => f.Id,
                        f => dateStats.Where(GetFilterFunc(f)).Count());
            }

            // Reached for any notification filter type that has no case above.
            throw new ArgumentOutOfRangeException("Invalid ticket event filter type");
        }

        private Expression<Func<Notification, bool>> GetFilterFunc(NotificationDateFilter filter)
        {
            // The since date is computed once, when the predicate is built, so every item in one
            // count is compared against the same moment.
            var sinceDate = filter.DateFilterType.GetSinceDate();

            return n => n.CreationDate >= sinceDate;
        }
    }
}
