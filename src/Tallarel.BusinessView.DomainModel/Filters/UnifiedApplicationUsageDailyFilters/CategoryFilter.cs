/*
 * Yields a predicate that keeps activity summaries whose application belongs to the category with
 * the given id.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters
{
    public class CategoryFilter : IFilter<UnifiedApplicationActivitySummary>
    {
        private readonly Guid _categoryId;

        public CategoryFilter(Guid categoryId)
        {
            _categoryId = categoryId;
        }

        public System.Linq.Expressions.Expression<Func<UnifiedApplicationActivitySummary, bool>> Filter
        {
            get
            {
                // Testing for null first drops summaries without a category rather than failing on
                // them when run in memory.
                return (x => x.Application.Category != null && x.Application.Category.Id == _categoryId);
            }
        }
    }
}
