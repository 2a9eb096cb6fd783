/*
 * Reads a user's application usage and day-by-day productivity timeline for a date range,
 * converting both range bounds to UTC before querying. The two usage methods share an inner usage
 * query, materialize its rows, then fetch activity exceptions only for rows flagged as exceptions.
 * The timeline method asks the core productivity service for one user's units, then filters and
 * sorts them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.ActivityExceptions;
using Tallarel.BusinessView.DomainModel.Productivity;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Productivity
{
    public partial class UserProductivityService : IUserProductivityService
    {
        #region Methods

        /// <summary>
        /// Return user application usage with user and global time exceptions.
        /// </summary>
        public async Task<IQueryable<UnifiedApplicationUsageWithExceptionsDetails>> GetUserApplication(int userId, DateTimeOffset from, DateTimeOffset to,
            IEnumerable<IFilter<UnifiedApplicationUsage>> filters)
        {
            // UtcDateTime shifts by the offset, so 10:00+02:00 becomes 08:00 UTC before querying.
            var fromDate = from.UtcDateTime;
            var toDate = to.UtcDateTime;
            // ToList runs the query once, so the projection and the AsQueryable below work over an
            // in-memory list rather than a database query.
            var applicationUsages = (await GetUserApplicationUsage(userId, fromDate, toDate, filters)).ToList();

            // Only rows with IsException trigger a lookup, one per row. Other rows get an empty
            // list instead of null, so callers can enumerate ActivityExceptions without a null
            // check.
            return applicationUsages.Select(applicationUsage => new UnifiedApplicationUsageWithExceptionsDetails
            {
                Application = applicationUsage.Application,
                IsException = applicationUsage.IsException,
                Duration = applicationUsage.Duration,
                ActivityExceptions = applicationUsage.IsException
                    ? _activityExceptionsService.GetAllExceptionsForUserAndApplication(userId, applicationUsage.Application)
                        .ToList()
                    : new List<ActivityException>()
            }).AsQueryable();
        }

        /// <summary>
        /// Get user application usage.
        /// Get only top X application usages from querry. It is useful when you want to have specified minimum for ex. 10 elements but the querry can return 1 element 
        /// becouse the next 9 entries can have exceptions.
        /// </summary>
        /// <param name="limit">Limit on how many entries the query should return.</param>
        public async Task<IEnumerable<UnifiedApplicationUsageWithExceptionsDetails>> GetUserApplicationUsage(int userId, DateTimeOffset from, DateTimeOffset to,
            IEnumerable<IFilter<UnifiedApplicationUsage>> filters, int? limit)
        {
            var fromDate = from.UtcDateTime;
            var toDate = to.UtcDateTime;
            var applicationUsageQuery = await GetUserApplicationUsage(userId, fromDate, toDate, filters);

            List<UnifiedApplicationUsage> applicationUsages;

            // Take is applied before ToList, so the limit caps the rows fetched. A limit of 0
            // yields no rows, and null returns every row.
            if (limit.HasValue)
            {
                applicationUsages = applicationUsageQuery.Take(limit.Value).ToList();
            }
            else
            {
                applicationUsages = applicationUsageQuery.ToList();
            }

            // The trailing ToList runs every exception lookup now rather than when the caller
            // enumerates.
            return applicationUsages.Select(applicationUsage => new UnifiedApplicationUsageWithExceptionsDetails
            {
                Application = applicationUsage.Application,
                IsException = applicationUsage.IsException,
                Duration = applicationUsage.Duration,
                ActivityExceptions = applicationUsage.IsException
                    ? _activityExceptionsService.GetAllExceptionsForUserAndApplication(userId, applicationUsage.Application).ToList()
                    : new List<ActivityException>()
            }).ToList();
        }

        public async Task<IEnumerable<UserProductivityInTimeUnit>> GetUserProductivityDayByDayTimeLine(
            int userId,
            DateTimeOffset from,
            DateTimeOffset to)
        {
            var fromDate = from.UtcDateTime;
            var toDate = to.UtcDateTime;
            // The container name is "u" followed by the id, for example "u42" for user 42.
            var container = $"u{userId}";
            var userIds = new List<int> { userId };
            var timeline = await _productivityServiceCore.UsersProductivityInTimeUnitsForDateRange(container, userIds, fromDate, toDate);

            // Rows are filtered to this user again, ordered by StartOfUnit into chronological
            // order, and materialized before returning.
            return timeline
                .Where(u => u.UserId == userId)
                .OrderBy(u => u.StartOfUnit)
                .ToList();
        }

        #endregion
    }
}
