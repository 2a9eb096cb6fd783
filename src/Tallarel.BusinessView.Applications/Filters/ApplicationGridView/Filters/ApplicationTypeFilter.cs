/*
 * Filter keeping application grid rows whose type equals the given UnifiedApplicationType. Unlike
 * the group grid filter, it compares the two values directly, without casting to int.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.Websites;

namespace Tallarel.BusinessView.Applications.Filters.ApplicationGridView.Filters
{
    public class ApplicationTypeFilter : IFilter<ApplicationGridModel>
    {
        private readonly DomainModel.UnifiedApplicationType _applicationType;

        public ApplicationTypeFilter(DomainModel.UnifiedApplicationType applicationType)
        {
            _applicationType = applicationType;
        }

        public Expression<Func<ApplicationGridModel, bool>> Filter => x => x.ApplicationType == _applicationType;
    }
}
