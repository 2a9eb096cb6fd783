/*
 * Declares a query for per-application activity summaries that takes filters at three levels:
 * daily application activity, daily website activity and the summary rows themselves. It also
 * takes one ordering over the summaries.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.UnifiedApplications
{
    public interface IUnifiedApplicationStatisticsService
    {
        IQueryable<UnifiedApplicationActivitySummary> GetApplicationsActivitySummary(
            IEnumerable<IFilter<UserDailyApplicationActivity>> applicationActivityFilters,
            IEnumerable<IFilter<UserDailyWebsiteActivity>> websiteActivityFilters,
            IEnumerable<IFilter<UnifiedApplicationActivitySummary>> activitySummaryFilters,
            IOrder<UnifiedApplicationActivitySummary> ordering);
    }
}
