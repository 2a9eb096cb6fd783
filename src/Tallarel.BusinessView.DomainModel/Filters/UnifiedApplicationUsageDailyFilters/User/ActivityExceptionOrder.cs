/*
 * Orders usage rows with exception details by their IsException flag; ascending puts false before
 * true, so non-exception rows come first.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.User {
    public class ActivityExceptionOrder : AOrder<UnifiedApplicationUsageWithExceptionsDetails, bool> {
        public ActivityExceptionOrder(bool asc) : base(asc) { }

        public override Expression<Func<UnifiedApplicationUsageWithExceptionsDetails, bool>> OrderFunc
            => x => x.IsException;
    }
}
