/*
 * Declares the core queries behind productivity and activity reports for a list of users over a
 * date range. Daily application and website activity come back as IQueryable, so callers can
 * compose them further. The summary methods are asynchronous and take a cache key alongside the
 * user ids and dates. Work times come back as a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Productivity;
using Tallarel.BusinessView.DomainModel.Websites;

namespace Tallarel.BusinessView.Productivity
{
    /// <summary>
    /// Productivity and activity reports.
    /// </summary>
    public interface IProductivityServiceCore
    {
        IQueryable<UserDailyApplicationActivity> GetUsersDailyApplicationActivity(IList<int> userIds, DateTime from, DateTime to);
        IQueryable<UserDailyWebsiteActivity> GetUsersDailyWebsiteActivity(IList<int> userIds, DateTime from, DateTime to);

        Task<IList<UserProductivitySummary>> GetUsersProductivityDataInDateRange(string cacheKey, IList<int> userIds,
            DateTime from,
            DateTime to);

        /// <summary>
        /// This member names its bounds dayFrom and dayTo, where the other members use from and to.
        /// </summary>
        Task<IList<UserProductivityInTimeUnit>> UsersProductivityInTimeUnitsForDateRange(string cacheKey, IList<int> userIds,
           DateTime dayFrom, DateTime dayTo);

        Task<IList<UnifiedApplicationActivity>> GetWebsitesActivitySummary(string cacheKey, IList<int> userIds, DateTime from, DateTime to);
        Task<IList<UnifiedApplicationActivity>> GetApplicationsActivitySummary(string cacheKey, IList<int> userIds, DateTime from, DateTime to);

        /// <summary>
        /// This is the only synchronous member that returns a list. It pairs with no cache key,
        /// unlike the asynchronous summaries.
        /// </summary>
        IList<UserDailyWorkTime> GetUsersWorkTimesInDateRange(IList<int> userIds, DateTime from, DateTime to);
    }
}
