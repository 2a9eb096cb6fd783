/*
 * Yields a predicate that splits activity summaries by whether their application has a category at
 * all.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters
{
    public class HasCategoryFilter : IFilter<UnifiedApplicationActivitySummary>
    {
        private readonly bool _hasCategory;

        public HasCategoryFilter(bool hasCategory)
        {
            _hasCategory = hasCategory;
        }

        public System.Linq.Expressions.Expression<Func<UnifiedApplicationActivitySummary, bool>> Filter
        {
            get
            {
                // False keeps only summaries whose application has no category; true keeps only
                // those that have one, so the two settings select complementary sets.
                if (!_hasCategory)
                {
                    return (x => x.Application.Category == null);
                }
                else
                {
                    return (x => x.Application.Category != null);
                }
            }
        }
    }
}
