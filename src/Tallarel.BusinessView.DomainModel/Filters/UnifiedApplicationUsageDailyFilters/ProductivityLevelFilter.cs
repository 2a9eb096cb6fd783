/*
 * Keeps application activity summaries whose application carries the given productivity level.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters {
    public class ProductivityLevelFilter : IFilter<UnifiedApplicationActivitySummary> {
        private readonly ProductivityLevel _productivity;

        public ProductivityLevelFilter(ProductivityLevel productivity) {
            _productivity = productivity;
        }

        /// <summary>
        /// The null test on Application excludes summaries without one and keeps in-memory
        /// evaluation from reading Productivity on null.
        /// </summary>
        public Expression<Func<UnifiedApplicationActivitySummary, bool>> Filter => x => x.Application != null && x.Application.Productivity == _productivity;
    }
}
