/*
 * Orders application activity summaries by Duration as a nullable long; ascending unless the
 * caller passes false.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters {
    public class TimeOfActivityOrder : AOrder<UnifiedApplicationActivitySummary, long?> {
        public TimeOfActivityOrder(bool asc = true) : base(asc) {
        }

        public override Expression<Func<UnifiedApplicationActivitySummary, long?>> OrderFunc => x => x.Duration;
    }
}
