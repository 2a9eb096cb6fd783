/*
 * Keeps daily usage groups whose application has the given productivity level.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.Group {
    public class ProductivityLevelFilter : IFilter<UnifiedApplicationUsageGroupDaily> {
        private readonly ProductivityLevel _productivity;

        public ProductivityLevelFilter(ProductivityLevel productivity) {
            _productivity = productivity;
        }

        /// <summary>
        /// Groups with no application are excluded, and the null test runs before Productivity is
        /// read.
        /// </summary>
        public Expression<Func<UnifiedApplicationUsageGroupDaily, bool>> Filter => x => x.Application != null && x.Application.Productivity == _productivity;
    }
}
