/*
 * Builds per-user daily work times by merging website and application activity, and returns cached
 * website and productivity summaries that are built by query only when the time cache has none.
 * The two summary methods hand a per-user key and a generator to the time cache service, and the
 * key includes the date range. ProductivityCalc lazily builds one shared query helper from the
 * same cache service and repositories.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Tallarel.BusinessView.ActivityExceptions;
using Tallarel.BusinessView.Domain.Extensions;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Productivity;
using Tallarel.BusinessView.Productivity.Helper;
using Tallarel.Core.Domain.Interface.Utils;

namespace Tallarel.BusinessView.Productivity
{
    public partial class ProductivityServiceCore : IProductivityServiceCore
    {
        #region Public Methods

        /// <summary>
        /// A user's work time for a day runs from their earliest activity of either kind to their
        /// latest, so time between activities is counted too.
        /// </summary>
        public IList<UserDailyWorkTime> GetUsersWorkTimesInDateRange(IList<int> userIds, DateTime from,
            DateTime to)
        {
            // Both sources are filtered by the same users and range, which lets their day units
            // line up when grouped.
            var q1 = GetUsersDailyWebsiteActivity(userIds, from, to);
            var q2 = GetUsersDailyApplicationActivity(userIds, from, to);

            // Both sources are projected to the same anonymous shape so they can be concatenated,
            // then grouped by user and day unit. For example, website 08:10–17:00 and application
            // 07:55–16:30 give 07:55–17:00, so TotalTime is 32700 seconds; a null difference
            // becomes 0.
            return q1.Select(a => new
                {
                    UserId = a.UserId,
                    StartOfUnit = a.StartOfUnit,
                    FirstActivity = a.FirstActivity,
                    LastActivity = a.LastActivity
                })
                .Concat(q2.Select(a => new
                {
                    UserId = a.UserId,
                    StartOfUnit = a.StartOfUnit,
                    FirstActivity = a.FirstActivity,
                    LastActivity = a.LastActivity
                }))
                .GroupBy(a => new { a.UserId, a.StartOfUnit })
                .Select(a => new UserDailyWorkTime
                             {
                                 UserId = a.Key.UserId,
                                 FirstActivity = a.Min(x => x.FirstActivity),
                                 LastActivity = a.Max(x => x.LastActivity),
                                 TotalTime = (int)(DbFunctions.DiffSeconds(a.Min(x => x.FirstActivity), a.Max(x => x.LastActivity)) ?? 0)
                             })
                .ToList();
        }

        /// <summary>
        /// Returns user websites summary from <paramref name="from"/> to <paramref name="to"/>.
        /// </summary>
        /// <param name="cacheKey">The cache key.</param>
        /// <param name="userIds">List of users IDs to get summary for.</param>
        /// <param name="from">Summary start date.</param>
        /// <param name="to">Summary end date.</param>
        /// <returns>User websites summary.</returns>
        public async Task<IList<UnifiedApplicationActivity>> GetWebsitesActivitySummary(string cacheKey, IList<int> userIds,
            DateTime from, DateTime to)
        {
            // With a null or empty cacheKey, a null key is passed instead of a formatted one;
            // otherwise the from and to dates are part of the key, so each range is cached
            // separately.
            return await _timeCacheService.GetOrGenerateForUser(userIds, string.IsNullOrEmpty(cacheKey) ? null : string.Format(GetWebsitesActivitySummaryKey, cacheKey, from, to),
                async () => (await GetWebsiteActivityWithoutCache(userIds, from, to)).ToList());
        }

        public async Task<IList<UserProductivityInTimeUnit>> UsersProductivityInTimeUnitsForDateRange(string cacheKey, IList<int> userIds,
            DateTime dayFrom, DateTime dayTo)
        {
            // The key is built the same way as for the website summary, but from its own format.
            return await _timeCacheService.GetOrGenerateForUser(userIds, string.IsNullOrEmpty(cacheKey) ? null : string.Format(UsersProductivityInTimeUnitsForDateRangeKey, cacheKey, dayFrom, dayTo),
                async () => (await UsersProductivityInTimeUnitsForDateRangeWithoutCache(userIds, dayFrom, dayTo)).ToList());
        }

        public ProductivityQueryHelper ProductivityCalc()
        {
            // The helper is created on the first call and then reused.
            return _pCalc ?? (_pCalc = new ProductivityQueryHelper(_timeCacheService, _activityExceptionsRepository, _localUserRepository));
        }

        #endregion
    }
}
