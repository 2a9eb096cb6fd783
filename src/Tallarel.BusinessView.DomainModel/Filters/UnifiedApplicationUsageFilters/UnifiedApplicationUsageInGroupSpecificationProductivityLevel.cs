/*
 * Yields a predicate selecting usage-in-group rows by the productivity level of their application,
 * treating exception rows as productive.
 */
using System;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageFilters
{
    public class UnifiedApplicationUsageInGroupSpecificationProductivityLevel : IFilter<UnifiedApplicationUsageInGroup>
    {
        private readonly ProductivityLevel _productivityLevel;

        public UnifiedApplicationUsageInGroupSpecificationProductivityLevel(ProductivityLevel productivityLevel)
        {
            _productivityLevel = productivityLevel;
        }

        public System.Linq.Expressions.Expression<Func<UnifiedApplicationUsageInGroup, bool>> Filter
        {
            get
            {
                // Productive also admits every exception row whatever its level; any other level
                // admits only non-exception rows. Example: an exception row whose application is
                // at another level matches Productive, not that level.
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
