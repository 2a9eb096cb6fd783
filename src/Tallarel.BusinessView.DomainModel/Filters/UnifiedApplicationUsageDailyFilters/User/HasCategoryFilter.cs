/*
 * Keeps per-user usage rows either with or without an application category, as chosen at
 * construction.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.User {
    public class HasCategoryFilter : IFilter<UnifiedApplicationUsage> {
        private readonly bool _hasCategory;

        public HasCategoryFilter(bool hasCategory) {
            _hasCategory = hasCategory;
        }

        /// <summary>
        /// Returns one of two fixed expressions on each read, so the query holds a plain null test
        /// rather than a comparison on _hasCategory; false gives Category == null.
        /// </summary>
        public Expression<Func<UnifiedApplicationUsage, bool>> Filter {
            get {
                if (!_hasCategory) {
                    return x => x.Application.Category == null;
                }

                return x => x.Application.Category != null;
            }
        }
    }
}
