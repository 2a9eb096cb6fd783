/*
 * Keeps per-user application usage rows whose application belongs to the category with the given
 * id.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.User {
    public class CategoryFilter : IFilter<UnifiedApplicationUsage> {
        private readonly Guid _categoryId;

        public CategoryFilter(Guid categoryId) {
            _categoryId = categoryId;
        }

        /// <summary>
        /// Rows whose application has no category are excluded; the null test comes before the Id
        /// read.
        /// </summary>
        public Expression<Func<UnifiedApplicationUsage, bool>> Filter
            => x => x.Application.Category != null && x.Application.Category.Id == _categoryId;
    }
}
