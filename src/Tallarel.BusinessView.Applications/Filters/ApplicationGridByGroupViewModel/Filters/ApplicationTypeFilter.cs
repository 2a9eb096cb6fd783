/*
 * Filter keeping group grid rows whose application type matches a RestModels ApplicationType. Both
 * sides are cast to int, so rows match by underlying numeric value, for example value 2 against
 * value 2, not by member name.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.Websites;
using Tallarel.BusinessView.RestModels.Resources.Applications;

namespace Tallarel.BusinessView.Applications.Filters.ApplicationGridByGroupViewModel.Filters
{
    public class ApplicationTypeFilter : IFilter<ApplicationGridForGroupViewModel>
    {
        private readonly ApplicationType _applicationType;

        public ApplicationTypeFilter(ApplicationType applicationType)
        {
            _applicationType = applicationType;
        }

        public Expression<Func<ApplicationGridForGroupViewModel, bool>> Filter => x => (int)x.ApplicationType == (int)_applicationType;
    }
}
