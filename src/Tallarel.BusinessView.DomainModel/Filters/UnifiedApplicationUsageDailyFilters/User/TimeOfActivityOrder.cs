/*
 * Orders usage rows with exception details by Duration as a nullable int; ascending unless the
 * caller passes false.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.User {
    public class TimeOfActivityOrder : AOrder<UnifiedApplicationUsageWithExceptionsDetails, int?> {
        public TimeOfActivityOrder(bool asc = true) : base(asc) {
        }

        public override Expression<Func<UnifiedApplicationUsageWithExceptionsDetails, int?>> OrderFunc => x => x.Duration;
    }
}
