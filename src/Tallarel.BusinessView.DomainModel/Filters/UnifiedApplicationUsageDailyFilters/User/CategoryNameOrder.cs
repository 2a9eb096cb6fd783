/*
 * Orders usage rows with exception details by their application's category name, ascending or
 * descending per the AOrder flag; it targets the details type, not UnifiedApplicationUsage.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.User {
    public class CategoryNameOrder : AOrder<UnifiedApplicationUsageWithExceptionsDetails, String> {
        public CategoryNameOrder(bool asc) : base(asc) { }

        public override Expression<Func<UnifiedApplicationUsageWithExceptionsDetails, String>> OrderFunc
            => x => x.Application.Category.Name;
    }
}
