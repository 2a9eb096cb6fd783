/*
 * Orders daily usage groups by their application's category name, ascending or descending
 * according to the flag passed to the AOrder base.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.Group {
    public class CategoryNameOrder : AOrder<UnifiedApplicationUsageGroupDaily, String> {
        public CategoryNameOrder(bool asc) : base(asc) { }

        public override Expression<Func<UnifiedApplicationUsageGroupDaily, string>> OrderFunc
            => x => x.Application.Category.Name;
    }
}
