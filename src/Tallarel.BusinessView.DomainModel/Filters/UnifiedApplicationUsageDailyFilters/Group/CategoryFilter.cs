/*
 * Keeps daily usage groups whose application belongs to the category with a given id.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.Group {
    public class CategoryFilter : IFilter<UnifiedApplicationUsageGroupDaily> {
        private readonly Guid _categoryId;

        public CategoryFilter(Guid categoryId) {
            _categoryId = categoryId;
        }

        /// <summary>
        /// Applications with no category are excluded, and the null test comes before the Id read
        /// so in-memory evaluation never dereferences a null Category.
        /// </summary>
        public Expression<Func<UnifiedApplicationUsageGroupDaily, bool>> Filter
            => x => x.Application.Category != null && x.Application.Category.Id == _categoryId;
    }
}
