/*
 * Narrows a query for three row types by chaining every supplied filter's predicate onto it as a
 * further Where clause, so the result behaves as a logical AND of all filters. Nothing runs here.
 * The composed query executes only when the caller enumerates it, and an empty filter sequence
 * returns the main query unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.Websites;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Applications
{
    public class ApplicationGridViewModelService : IApplicationGridViewModelService
    {

         public IQueryable<ApplicationGridModel> Get(IQueryable<ApplicationGridModel> mainQuery, IEnumerable<IFilter<ApplicationGridModel>> filterAsEnumerableFilters)
         {
             // Aggregate seeds with mainQuery and wraps it once per filter, so filters A then B
             // yield mainQuery.Where(A).Where(B).
             return filterAsEnumerableFilters.Aggregate(mainQuery, (current, filter) => current.Where(filter.Filter));
         }

        public IQueryable<UnifiedApplicationActivitySummary> Get(IQueryable<UnifiedApplicationActivitySummary> mainQuery, IEnumerable<IFilter<UnifiedApplicationActivitySummary>> filterAsEnumerableFilters)
        {
            return filterAsEnumerableFilters.Aggregate(mainQuery, (current, filter) => current.Where(filter.Filter));
        }

        public IQueryable<ApplicationGridForGroupViewModel> GetApplicationsForGroup(IQueryable<ApplicationGridForGroupViewModel> mainQuery, IEnumerable<IFilter<ApplicationGridForGroupViewModel>> filterAsEnumerableFilters)
        {
            return filterAsEnumerableFilters.Aggregate(mainQuery, (current, filter) => current.Where(filter.Filter));
        }
    }
}
