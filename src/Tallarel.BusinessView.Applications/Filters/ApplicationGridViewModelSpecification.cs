/*
 * Yields filters for application grid rows, one for the unified application type and one for a
 * minimum time of activity, each only when its setting is non-null and in that order.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.Websites;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Applications.Filters
{
    public class ApplicationGridViewModelSpecification : ISpecification<ApplicationGridModel>
    {
        public UnifiedApplicationType? ApplicationType { get; set; }

        public int? MinTimeOfActivity { get; set; }

        public IEnumerable<IFilter<ApplicationGridModel>> AsEnumerableFilters()
        {
            if (ApplicationType != null)
            {
                yield return new ApplicationGridView.Filters.ApplicationTypeFilter(ApplicationType.Value);
            }

            if (MinTimeOfActivity != null)
            {
                yield return new ApplicationGridView.Filters.MinTimeOfActivityFilter(MinTimeOfActivity.Value);
            }
        }
    }
}
