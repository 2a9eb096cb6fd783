/*
 * Builds group-level productivity and application-usage views from per-user data. Most methods
 * resolve the group's member IDs through the groups service, or take them directly, and pass them
 * with a cache key of "g" plus the group id and the UTC range to the productivity core. The
 * returned rows are then summed, grouped, filtered and ordered. Caller-supplied filters are
 * chained as successive Where clauses, so a row must pass every filter. The three injected
 * services are the only state the methods share.
 */
using Tallarel.BusinessView.ActivityExceptions;
using Tallarel.BusinessView.ActivityExceptions.Ordering;
using Tallarel.BusinessView.Domain.Interface.Users.Group;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.BusinessView.DomainModel.Productivity;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Tallarel.BusinessView.Productivity
{
    public class UserGroupProductivityService : IUserGroupProductivityService
    {
        private readonly IProductivityServiceCore _productivityServiceCore;
        private readonly IGroupsService _groupsService;
        private readonly IActivityExceptionsService _activityExceptionsService;

        public UserGroupProductivityService(IGroupsService groupsService, IProductivityServiceCore productivityServiceCore, IActivityExceptionsService activityExceptionsService)
        {
            _groupsService = groupsService;
            _productivityServiceCore = productivityServiceCore;
            _activityExceptionsService = activityExceptionsService;
        }

        public async Task<IEnumerable<CategoryUsageRatio>> GetCategoriesUsageForGroup(int groupId, DateTimeOffset from, DateTimeOffset to)
        {
            var dayFrom = from.UtcDateTime;
            var dayTo = to.UtcDateTime;

            // The member IDs are loaded asynchronously here, while some other methods below load
            // them with a blocking ToList.
            var userIds = await _groupsService.GetUsersInGroup(groupId).Select(x => x.Id).ToListAsync();
            // An empty filter list means every usage row, from both websites and applications,
            // reaches the category grouping.
            var sourceData = await GetUsersApplicationUsage($"g{groupId}", userIds, dayFrom, dayTo, new List<IFilter<UnifiedApplicationUsage>>());

            // Rows are grouped by a nullable category id, so all uncategorized applications fall
            // into one group whose Category is null. The name is taken from the group's first row.
            // For example, two rows in category A with durations 200 and 100 give one entry with
            // Duration 300.
            var applicationGroupedByCategory = sourceData
                .Select(a => new
                {
                    CategoryId = a.Application.Category != null ? (Guid?)a.Application.Category.Id : null,
                    CategoryNane = a.Application.Category != null ? a.Application.Category.Name : null,
                    Duration = a.Duration
                })
                .GroupBy(a => a.CategoryId)
                .Select(a => new CategoryUsage
                {
                    Category = a.Key != null
                        ? new SimpleCategory
                        {
                            Id = a.Key.Value,
                            Name = a.First().CategoryNane
                        }
                        : null,
                    Duration = a.Sum(x => x.Duration)
                })
                .OrderByDescending(a => a.Duration);

            var ret = new List<CategoryUsageRatio>();
            var total = 0;
            // The grouped query is deferred, so Any, Sum and the projection below each re-run the
            // grouping over sourceData.
            if (applicationGroupedByCategory.Any())
            {
                total = applicationGroupedByCategory.Sum(x => x.Duration);
                // Each ratio is its category's share of the total duration. For example, durations
                // 300 and 100 give a total of 400 and ratios 0.75 and 0.25. The
                // descending-duration order is kept.
                return applicationGroupedByCategory.Select(c => new CategoryUsageRatio
                {
                    CategoryUsage = c,
                    Ratio = c.Duration / (double)total
                }).ToList();
            }
            // No usage rows at all yields an empty list, not null.
            return ret;
        }

        public async Task<GroupProductivitySummary> GetUserGroupProductivitySummary(int groupId, DateTimeOffset from,
            DateTimeOffset to)
        {
            var userIds = await _groupsService.GetUsersInGroup(groupId).Select(x => x.Id).ToListAsync();

            // An empty group returns a default summary without querying the productivity core.
            if (!userIds.Any())
            {
                return new GroupProductivitySummary();
            }

            return await GetUserGroupProductivitySummary(groupId, userIds, from, to);
        }

        public async Task<GroupProductivitySummary> GetUserGroupProductivitySummary(int groupId, IList<int> userIds, DateTimeOffset from,
            DateTimeOffset to)
        {
            var dayFrom = from.UtcDateTime;
            var dayTo = to.UtcDateTime;

            // Returns one row per user for the range, and the same rows feed
            // GetUsersInGroupProductivity.
            var res = await this._productivityServiceCore.GetUsersProductivityDataInDateRange($"g{groupId}", userIds, dayFrom, dayTo);

            if (res.Any())
            {
                // Grouping on a constant puts every user row in a single group, so each Sum totals
                // the whole group. The sums are nullable so they can fall back to 0 below.
                // ProductivityIndex is productive over activity time, for example 3600 / 7200 =
                // 0.5. AverageProductiveTime uses integer division by the number of requested user
                // IDs, not by the users that returned rows. For example, 3600 over 4 IDs gives
                // 900.
                return res.GroupBy(u => 1).Select(a => new
                    {
                        ProductiveTime = a.Sum(x => (int?)x.ProductiveTime),
                        UnProductiveTime = a.Sum(x => (int?)x.UnProductiveTime),
                        NeutralTime = a.Sum(x => (int?)x.NeutralTime),
                        ActivityTime = a.Sum(x => (int?)x.ActivityTime),
                        AwayTime = a.Sum(x => (int?)x.AwayTime),
                        TotalWorkTime = a.Sum(x => (int?)x.TotalWorkTime)
                    })
                    .ToList()
                    .Select(u => new GroupProductivitySummary
                    {
                        GroupId = groupId,
                        ProductiveTime = u.ProductiveTime ?? 0,
                        UnProductiveTime = u.UnProductiveTime ?? 0,
                        NeutralTime = u.NeutralTime ?? 0,
                        ActivityTime = u.ActivityTime ?? 0,
                        AwayTime = u.AwayTime ?? 0,
                        ProductivityIndex = u.ProductiveTime == null || u.ActivityTime == 0 ? 0 : (double)u.ProductiveTime / (double)u.ActivityTime,
                        TotalWorkTime = u.TotalWorkTime ?? 0,
                        AverageProductiveTime = (u.ProductiveTime ?? 0) / userIds.Count()
                    })
                    .FirstOrDefault();
            }

            // With no productivity rows, the default summary is returned, and GroupId is left
            // unset.
            return new GroupProductivitySummary();
        }

        public async Task<IEnumerable<GroupProductivityInTimeUnit>> GetUserInGroupProductivityDayByDayTimeLine(int groupId,
            DateTimeOffset from,
            DateTimeOffset to)
        {
            var dayFrom = from.UtcDateTime;
            var dayTo = to.UtcDateTime;
            var userIds = _groupsService.GetUsersInGroup(groupId).Select(x => x.Id).ToList();

            var res =
                     (await this._productivityServiceCore.UsersProductivityInTimeUnitsForDateRange($"g{groupId}", userIds, dayFrom, dayTo));
            // Rows from all users that share a StartOfUnit are summed into one unit. The average
            // here is a double division by the member count, so two users with 1800 and 600 give
            // 1200. Units are returned in ascending time order.
            return res.GroupBy(u => u.StartOfUnit)
                .Select(a => new
                {
                    StartOfUnit = a.Key,
                    ActivityTime = a.Sum(x => x.ActivityTime),
                    ProductiveTime = a.Sum(x => x.ProductiveTime),
                    TotalWorkTime = a.Sum(x => x.TotalWorkTime),
                    AwayTime = a.Sum(x => x.AwayTime),
                    NeutralTime = a.Sum(x => x.NeutralTime),
                    UnproductiveTime = a.Sum(x => x.UnproductiveTime),
                })
                .ToList()
                .Select(a => new GroupProductivityInTimeUnit
                {
                    StartOfUnit = a.StartOfUnit,
                    ActivityTime = a.ActivityTime,
                    ProductiveTime = a.ProductiveTime,
                    TotalWorkTime = a.TotalWorkTime,
                    AwayTime = a.AwayTime,
                    NeutralTime = a.NeutralTime,
                    UnproductiveTime = a.UnproductiveTime,
                    ProductivityIndex = a.ActivityTime == 0 ? 0 : (double)a.ProductiveTime / (double)a.ActivityTime,
                    AverageProductiveTime = (double)a.ProductiveTime / (double)userIds.Count()
                })
                .OrderBy(a => a.StartOfUnit)
                .ToList();

        }

        /// <summary>
        /// Website summaries come first and application summaries second. Both are projected to the
        /// same shape before filtering, and the result is ordered longest duration first.
        /// </summary>
        public async Task<IOrderedQueryable<UnifiedApplicationUsage>> GetUsersApplicationUsage(
               string cacheKey,
               IList<int> userIds,
               DateTimeOffset from,
               DateTimeOffset to,
               IEnumerable<IFilter<UnifiedApplicationUsage>> filters)
        {
            var websiteActivityData = await _productivityServiceCore.GetWebsitesActivitySummary(cacheKey, userIds, from.UtcDateTime, to.UtcDateTime);
            var appActivityData = await _productivityServiceCore.GetApplicationsActivitySummary(cacheKey, userIds, from.UtcDateTime, to.UtcDateTime);

            var activity = websiteActivityData.Concat(appActivityData);
            IQueryable<UnifiedApplicationUsage> ret = activity.Select(a =>
                new UnifiedApplicationUsage
                {
                    Application = a.Application,
                    IsException = a.IsException,
                    Duration = a.Duration
                }).AsQueryable();
            // A null filter sequence skips filtering. Filters run in enumeration order, each
            // narrowing the previous result.
            if (filters != null)
            {
                ret = filters.Aggregate(ret, (current, filter) => current.Where(filter.Filter));
            }
            return ret.OrderByDescending(application => application.Duration);
        }

        public async Task<IEnumerable<UnifiedApplicationUsageInGroup>> GetUsersInGroupApplicationUsage(int groupId, DateTimeOffset from, DateTimeOffset to,
            IEnumerable<IFilter<UnifiedApplicationUsageInGroup>> filters, int? limit)
        {
            var dayFrom = from.UtcDateTime;
            var dayTo = to.UtcDateTime;
            var userIds = _groupsService.GetUsersInGroup(groupId).Select(x => x.Id).ToList();

            var websiteActivityData = await _productivityServiceCore.GetWebsitesActivitySummary($"g{groupId}", userIds, dayFrom, dayTo);
            var appActivityData = await _productivityServiceCore.GetApplicationsActivitySummary($"g{groupId}", userIds, dayFrom, dayTo);

            // Every exception defined on the group is fetched unfiltered, and the set is then
            // checked for each grouped application below.
            var groupExceptions =
                _activityExceptionsService.GetGroupsExceptions(groupId, new List<IFilter<ActivityException>>(), new ActivityExceptionsOrdering().AsOrder());

            // HasUserExceptions is true only when a row is marked as an exception and its
            // application is not Productive. Because the flag is part of the grouping key, one
            // application can appear twice, once with each flag value. Its durations are summed
            // separately in each entry.
            IQueryable<UnifiedApplicationUsageInGroup> ret = websiteActivityData
                .Concat(appActivityData)
                .Select(a => new
                {
                    a.Application,
                    HasUserExceptions = a.IsException && a.Application.Productivity != ProductivityLevel.Productive,
                    a.Duration,
                })
                .GroupBy(a => new
                {
                    a.Application,
                    a.HasUserExceptions
                })
                .Select(a => new
                {
                    a.Key.Application,
                    a.Key.HasUserExceptions,
                    Duration = a.Sum(x => x.Duration),
                    IsGroupNativeException = a.Key.Application.ApplicationType == UnifiedApplicationType.Application
                        ? groupExceptions
                              .OfType<ApplicationActivityException>()
                              .Any(x => x.ApplicationId == a.Key.Application.Id)
                        : groupExceptions
                              .OfType<WebsiteActivityException>()
                              .Any(x => x.WebsiteId == a.Key.Application.Id)
                })
                .Select(a => new UnifiedApplicationUsageInGroup
                {
                    Application = a.Application,
                    IsException = a.HasUserExceptions,
                    Duration = a.Duration,
                    IsExceptionInGroup = a.IsGroupNativeException,
                    IsExceptionByOtherUsers = !a.IsGroupNativeException && a.Application.Productivity != ProductivityLevel.Productive && a.HasUserExceptions
                }).AsQueryable();


            if (filters != null)
            {
                ret = filters.Aggregate(ret, (current, filter) => current.Where(filter.Filter));
            }

            // The limit is applied after filtering and ordering, so it keeps the top N by
            // duration. A null limit returns every row.
            if (limit != null)
            {
                return ret.OrderByDescending(application => application.Duration).Take(limit.Value);
            }

            return ret.OrderByDescending(application => application.Duration);
        }

        /// <summary>
        /// Resolves the member IDs with a blocking query, then hands off to the overload that takes
        /// the IDs.
        /// </summary>
        public Task<IQueryable<UserProductivitySummary>> GetUsersInGroupProductivity(
               int groupId,
               DateTimeOffset from,
               DateTimeOffset to,
               IEnumerable<IFilter<UserProductivitySummary>> filters,
               IOrder<UserProductivitySummary> order)
        {
            var userIds = _groupsService.GetUsersInGroup(groupId).Select(x => x.Id).ToList();

            return GetUsersInGroupProductivity(
                                groupId,
                                userIds,
                                from,
                                to,
                                filters,
                                order
                                );
        }
        public async Task<IQueryable<UserProductivitySummary>> GetUsersInGroupProductivity(
            int groupId,  
            IList<int> userIds,
            DateTimeOffset from, 
            DateTimeOffset to,
            IEnumerable<IFilter<UserProductivitySummary>> filters,
            IOrder<UserProductivitySummary> order)
        {
            var dayFrom = from.UtcDateTime;
            var dayTo = to.UtcDateTime;
            // An empty ID list returns an empty queryable without calling the productivity core.
            if (!userIds.Any())
            {
                return Enumerable.Empty<UserProductivitySummary>().AsQueryable();
            }

            var res = await this._productivityServiceCore.GetUsersProductivityDataInDateRange($"g{groupId}", userIds, dayFrom, dayTo);

            IQueryable<UserProductivitySummary> ret = res.AsQueryable();

            // Filters are applied before ordering. With no order, rows keep the sequence the
            // productivity core returned.
            if (filters != null)
            {
                ret = filters.Aggregate(ret, (current, filter) => current.Where(filter.Filter));
            }

            if (order != null)
            {
                ret = order.Order(ret);
            }

            return ret;
        }
    }
}
