/*
 * Keeps group application rows that either have a category or lack one.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.UnifiedApplications.Domain;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.UnifiedApplications.Filters
{
    public class HasCategoryFilter : IFilter<UnifiedApplicationsForGroup>
    {
        private readonly bool _hasCategory;

        public HasCategoryFilter(bool hasCategory)
        {
            _hasCategory = hasCategory;
        }

        public Expression<Func<UnifiedApplicationsForGroup, bool>> Filter
        {
            // True keeps rows with a non-null Category and false keeps rows where it is null; a
            // caller who wants both adds no filter.
            get { return x => _hasCategory ? x.Category != null : x.Category == null; }
        }
    }
}
