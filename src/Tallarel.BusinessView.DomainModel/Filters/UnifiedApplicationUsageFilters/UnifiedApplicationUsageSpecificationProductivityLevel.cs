/*
 * Yields a predicate selecting usage rows by their application's productivity level, with
 * exception rows counted as productive.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageFilters
{
    public class UnifiedApplicationUsageSpecificationProductivityLevel : IFilter<UnifiedApplicationUsage>
    {
        private readonly ProductivityLevel _productivityLevel;

        public UnifiedApplicationUsageSpecificationProductivityLevel(ProductivityLevel productivityLevel)
        {
            _productivityLevel = productivityLevel;
        }

        public System.Linq.Expressions.Expression<Func<UnifiedApplicationUsage, bool>> Filter
        {
            get
            {
                // The two branches split exception rows apart: Productive takes all of them in
                // addition to matching levels, while any other level excludes them even when the
                // level matches.
                if (_productivityLevel == ProductivityLevel.Productive)
                {
                    return (a => a.Application.Productivity == _productivityLevel || a.IsException);
                }
                else
                {
                    return (a => a.Application.Productivity == _productivityLevel && !a.IsException);
                }
            }
        }
    }
}
