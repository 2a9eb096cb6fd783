/*
 * Contract for narrowing grid queries. Each method takes a base query and a sequence of filters,
 * and returns a query of the same row type.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.Websites;

namespace Tallarel.BusinessView.Applications
{
    public interface IApplicationGridViewModelService
    {
        /// <summary>
        /// Works on unified activity summary rows.
        /// </summary>
        IQueryable<UnifiedApplicationActivitySummary> Get(
            IQueryable<UnifiedApplicationActivitySummary> mainQuery,
            IEnumerable<IFilter<UnifiedApplicationActivitySummary>> filterAsEnumerableFilters);
        /// <summary>
        /// The same pattern for per-group grid rows.
        /// </summary>
        IQueryable<ApplicationGridForGroupViewModel> GetApplicationsForGroup(IQueryable<ApplicationGridForGroupViewModel> mainQuery,
            IEnumerable<IFilter<ApplicationGridForGroupViewModel>> filterAsEnumerableFilters);
    }
}
