/*
 * Orders daily usage groups by Duration as a nullable int; the order is ascending unless the
 * caller passes false.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.Group {
    public class TimeOfActivityOrder : AOrder<UnifiedApplicationUsageGroupDaily, int?> {
        public TimeOfActivityOrder(bool asc = true) : base(asc) { }

        public override Expression<Func<UnifiedApplicationUsageGroupDaily, int?>> OrderFunc => x => x.Duration;
    }
}
