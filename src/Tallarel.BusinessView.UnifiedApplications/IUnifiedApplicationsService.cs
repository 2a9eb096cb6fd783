/*
 * Declares the application usage queries: daily usage for a group or a user, time of use for a
 * single application or website, top-ten time spent, per-group application lists, and plain
 * application lookups. Most methods return a Task wrapping an IQueryable, while the two
 * GetApplications overloads return the IQueryable directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Filters;
using Tallarel.BusinessView.UnifiedApplications.Domain;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.UnifiedApplications
{
    public interface IUnifiedApplicationsService
    {
        Task<IQueryable<UnifiedApplicationUsageGroupDaily>> Get(int groupId,
            UnifiedApplicationUsageDailySpecification filter, UnifiedApplicationUsageDailyOrdering order);

        /// <summary>
        /// GetApplication and GetWebsite take the same criteria type and return the same response
        /// shape.
        /// </summary>
        Task<UnifiedApplicationsTimeOfUseResponse> GetApplication(UnifiedApplicationsTimeOfUse applicationUseCriteria);

        IQueryable<UnifiedApplication> GetApplications(
            IEnumerable<IFilter<UnifiedApplication>> filters,
            IOrder<UnifiedApplication> order);

        IQueryable<UnifiedApplication> GetApplications(UnifiedApplicationType? unifiedApplicationType);

        Task<IQueryable<UnifiedApplicationUsageWithExceptionsDetails>> GetForUser(
            int userId,
            UnifiedApplicationUsageDailySpecification modelFilter,
            UnifiedApplicationUsageDailyOrdering modelOrder);

        Task<IQueryable<UnifiedApplicationsTimeSpentResponse>> GetTimeInTopTen(
            UnifiedApplicationsTimeSpent unifiedApplicationsTimeSpentDto);

        /// <summary>
        /// Takes the activity date range as separate arguments next to the filter list and the
        /// ordering, such as those built by UnifiedApplicationsInGroupSpecification and
        /// UnifiedApplicationsInGroupOrdering.
        /// </summary>
        Task<IQueryable<UnifiedApplicationsForGroup>> GetUnifiedApplicationsForGroups(
            int userId,
            DateTime? filterActivityDateFrom, DateTime? filterActivityDateTo,
            IEnumerable<IFilter<UnifiedApplicationsForGroup>> filterAsEnumerableFilters,
            IOrder<UnifiedApplicationsForGroup> ordering);

        Task<UnifiedApplicationsTimeOfUseResponse> GetWebsite(UnifiedApplicationsTimeOfUse applicationUseCriteria);
    }
}
