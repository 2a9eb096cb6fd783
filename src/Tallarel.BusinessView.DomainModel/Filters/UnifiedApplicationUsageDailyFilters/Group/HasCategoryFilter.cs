/*
 * Keeps daily usage groups either with or without an application category, the choice fixed at
 * construction.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.Group {
    public class HasCategoryFilter : IFilter<UnifiedApplicationUsageGroupDaily> {
        private readonly bool _hasCategory;

        public HasCategoryFilter(bool hasCategory) {
            _hasCategory = hasCategory;
        }

        /// <summary>
        /// Chooses one of two expression trees on each read instead of testing _hasCategory inside
        /// the lambda, so the query holds only a null test; false yields Category == null.
        /// </summary>
        public Expression<Func<UnifiedApplicationUsageGroupDaily, bool>> Filter {
            get {
                if (!_hasCategory) {
                    return x => x.Application.Category == null;
                }

                return x => x.Application.Category != null;
            }
        }
    }
}
