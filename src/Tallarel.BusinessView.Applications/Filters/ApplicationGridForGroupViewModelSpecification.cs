/*
 * Builds filters for group-view application grid rows from two optional settings, yielding an
 * application-type filter and a minimum-time-of-activity filter only for those that are non-null;
 * with neither set, the sequence is empty.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.RestModels.Resources.Applications;
using Tallarel.BusinessView.Websites;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Applications.Filters
{
    public class ApplicationGridForGroupViewModelSpecification : ISpecification<ApplicationGridForGroupViewModel>
    {
        public ApplicationType? ApplicationType { get; set; }

        public int? MinTimeOfActivity { get; set; }

        public IEnumerable<IFilter<ApplicationGridForGroupViewModel>> AsEnumerableFilters()
        {
            if (ApplicationType != null)
            {
                yield return new ApplicationGridByGroupViewModel.Filters.ApplicationTypeFilter(ApplicationType.Value);
            }

            // Zero is non-null, so it still yields a filter.
            if (MinTimeOfActivity != null)
            {
                yield return new ApplicationGridByGroupViewModel.Filters.MinTimeOfActivityFilter(MinTimeOfActivity.Value);
            }
        }
    }
}
