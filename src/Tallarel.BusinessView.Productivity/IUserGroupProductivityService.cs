/*
 * Declares asynchronous reports for a user group over a DateTimeOffset range, ranging from
 * aggregate summaries and timelines to per-application and per-user breakdowns. Several of these
 * take IFilter sequences, and some also take an IOrder or a limit. This lets callers shape the
 * output without needing separate methods.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Productivity;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Productivity
{
    /// <summary>
    /// Provides report for user group.
    /// </summary>
    public interface IUserGroupProductivityService
    {
        Task<IEnumerable<CategoryUsageRatio>> GetCategoriesUsageForGroup(
            int groupId, System.DateTimeOffset from, System.DateTimeOffset to);

        Task<GroupProductivitySummary> GetUserGroupProductivitySummary(
            int groupId, System.DateTimeOffset from, System.DateTimeOffset to);

        Task<IEnumerable<GroupProductivityInTimeUnit>> GetUserInGroupProductivityDayByDayTimeLine(int groupId,
            System.DateTimeOffset from, System.DateTimeOffset to);

        /// <summary>
        /// Unlike the other members, this one takes explicit user ids and a cache key instead of a
        /// group id, and it returns an already ordered query.
        /// </summary>
        Task<IOrderedQueryable<UnifiedApplicationUsage>> GetUsersApplicationUsage(string cacheKey,
            IList<int> userIds,
            System.DateTimeOffset from, System.DateTimeOffset to,
            IEnumerable<IFilter<UnifiedApplicationUsage>> filters);

        /// <summary>
        /// The limit is a nullable int, so callers may pass null instead of a count.
        /// </summary>
        Task<IEnumerable<UnifiedApplicationUsageInGroup>> GetUsersInGroupApplicationUsage(int groupId,
            System.DateTimeOffset from, System.DateTimeOffset to,
            IEnumerable<IFilter<UnifiedApplicationUsageInGroup>> filters, int? limit);

        /// <summary>
        /// This method returns an IQueryable inside the task, with both the filters and the order
        /// supplied by the caller.
        /// </summary>
        Task<IQueryable<UserProductivitySummary>> GetUsersInGroupProductivity(
            int groupId, System.DateTimeOffset from, System.DateTimeOffset to,
            IEnumerable<IFilter<UserProductivitySummary>> filters, IOrder<UserProductivitySummary> order);
    }
}
