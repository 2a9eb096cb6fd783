using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Productivity;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Productivity
{
    /// <summary>
    /// Provides reports for user.
    /// </summary>
    public interface IUserProductivityService
    {
        /// <summary>
        /// Returns ratios by category for one user over the from to to range.
        /// </summary>
        Task<IEnumerable<CategoryUsageRatio>> GetCategoriesUsageForUser(int userId, DateTimeOffset from, DateTimeOffset to);

        /// <summary>
        /// Calculates desired productivity level for user.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="from">From is date of desired productivity report, please set time for local default (same as services).</param>
        /// <remarks>At given time user despite can change productivity level for his needs.</remarks>
        UserProductivityDetailsInTimeUnit GetTimeOfUnitProductivityDetails(int userId,
            DateTimeOffset from);

        /// <summary>
        /// Returns a lazy query without a limit, unlike GetUserApplicationUsage, which can cap its
        /// rows.
        /// </summary>
        Task<IQueryable<UnifiedApplicationUsageWithExceptionsDetails>> GetUserApplication(int userId,
            DateTimeOffset from, DateTimeOffset to, IEnumerable<IFilter<UnifiedApplicationUsage>> filters);

        /// <summary>
        /// A null limit returns all applications; otherwise the result is cut to limit items.
        /// </summary>
        Task<IEnumerable<UnifiedApplicationUsageWithExceptionsDetails>> GetUserApplicationUsage(
            int userId, DateTimeOffset from, DateTimeOffset to, IEnumerable<IFilter<UnifiedApplicationUsage>> filters, int? limit);

        /// <summary>
        /// Returns one entry for each time unit, day by day, across the range.
        /// </summary>
        Task<IEnumerable<UserProductivityInTimeUnit>> GetUserProductivityDayByDayTimeLine(
            int userId, DateTimeOffset from, DateTimeOffset to);

        /// <summary>
        /// Covers the single day that starts at from, so only from is taken.
        /// </summary>
        IEnumerable<UserProductivityInTimeUnit> GetUserProductivityDayTimeLine(int userId, DateTimeOffset from);

        /// <summary>
        /// Get productivity summary details for a user for a given time span.
        /// </summary>
        Task<ProductivitySummary> GetUserProductivitySummary(int userId, DateTimeOffset from, DateTimeOffset to);
    }
}
