/*
 * Keeps per-user usage rows whose application has the given productivity level.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.User {
    public class ProductivityLevelFilter : IFilter<UnifiedApplicationUsage> {
        private readonly ProductivityLevel _productivity;

        public ProductivityLevelFilter(ProductivityLevel productivity) {
            _productivity = productivity;
        }

        /// <summary>
        /// Rows without an application are excluded by the null test before Productivity is read.
        /// </summary>
        public Expression<Func<UnifiedApplicationUsage, bool>> Filter => x => x.Application != null && x.Application.Productivity == _productivity;
    }
}
