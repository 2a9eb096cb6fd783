/*
 * Builds one list of per-item usage totals that covers both applications and websites. Daily
 * activity rows from two repositories are filtered by the caller's filters, grouped by item id and
 * summed. Each group is then joined to the unified application record of the matching type, so
 * each total carries its item. The same summary filters are applied to each half separately, and
 * the halves are concatenated and passed to the caller's ordering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.BusinessView.Websites;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.UnifiedApplications
{
    public class UnifiedApplicationStatisticsService : IUnifiedApplicationStatisticsService
    {
        private readonly IApplicationRepository _applicationRepository;
        private readonly IUserDailyApplicationActivityRepository _dailyApplicationActivityRepository;
        private readonly IUserDailyWebsiteActivityRepository _dailyWebsiteActivityRepository;
        private readonly IUnifiedApplicationsService _unifiedApplicationsService;
        private readonly IWebsiteRepository _websiteRepository;

        public UnifiedApplicationStatisticsService(IApplicationRepository applicationRepository, IWebsiteRepository websiteRepository, IUnifiedApplicationsService unifiedApplicationsService, IUserDailyApplicationActivityRepository dailyApplicationActivityRepository, IUserDailyWebsiteActivityRepository dailyWebsiteActivityRepository)
        {
            _applicationRepository = applicationRepository;
            _websiteRepository = websiteRepository;
            _unifiedApplicationsService = unifiedApplicationsService;
            _dailyApplicationActivityRepository = dailyApplicationActivityRepository;
            _dailyWebsiteActivityRepository = dailyWebsiteActivityRepository;
        }

        public IQueryable<UnifiedApplicationActivitySummary> GetApplicationsActivitySummary(IEnumerable<IFilter<UserDailyApplicationActivity>> applicationActivityFilters,
            IEnumerable<IFilter<UserDailyWebsiteActivity>> websiteActivityFilters,
            IEnumerable<IFilter<UnifiedApplicationActivitySummary>> activitySummaryFilters,
            IOrder<UnifiedApplicationActivitySummary> ordering)
        {
            // The application total takes DurationWithoutWebsites when it is set and falls back to
            // Duration when it is null. For example, rows (Duration 100, without 60) and (Duration
            // 40, null) sum to 60 + 40 = 100.
            var applicationsActivitySummary = _dailyApplicationActivityRepository.Get(applicationActivityFilters)
            .GroupBy(a => a.Application_Id)
            .Select(a => new
            {
                Id = a.Key,
                Type = UnifiedApplicationType.Application,
                Total = a.Sum(x => x.DurationWithoutWebsites != null ? (long) x.DurationWithoutWebsites : x.Duration)
            });

            var websitesActivitySummary = _dailyWebsiteActivityRepository.Get(websiteActivityFilters)
            .GroupBy(a => a.Website_Id)
            .Select(a => new
            {
                Id = a.Key,
                Type = UnifiedApplicationType.Website,
                Total = a.Sum(x => x.Duration)
            });

            // Records are fetched per type, so each join matches ids only within its own kind, and
            // an application and a website that share an id are never paired.
            var applications = _unifiedApplicationsService.GetApplications(UnifiedApplicationType.Application);
            var websites = _unifiedApplicationsService.GetApplications(UnifiedApplicationType.Website);

            // This is an inner join, so activity whose id has no unified record is dropped, and
            // items with no activity do not appear at all.
            var joinedWithApplications = applicationsActivitySummary.Join(applications, x => new { x.Id }, x => new { x.Id }, (x, y) => new UnifiedApplicationActivitySummary()
            {
                Application = y,
                Duration = x.Total
            });

            var joinedWithWebsites = websitesActivitySummary.Join(websites, x => new { x.Id }, x => new { x.Id }, (x, y) => new UnifiedApplicationActivitySummary()
            {
                Application = y,
                Duration = x.Total
            });

            // The filters are materialised once because the sequence is enumerated twice below.
            var summarizedApplications = activitySummaryFilters.ToList();

            // Each filter adds another Where, so every filter must hold; with no filters the
            // joined sets pass through unchanged.
            var filteredApplications = summarizedApplications.Aggregate(joinedWithApplications, (current, filter) => current.Where(filter.Filter));
            var filteredWebsites = summarizedApplications.Aggregate(joinedWithWebsites, (current, filter) => current.Where(filter.Filter));

            // Concat keeps both halves, and the ordering is applied to the combined set rather
            // than to each half.
            return ordering.Order(filteredApplications.Concat(filteredWebsites));
        }
    }
}
