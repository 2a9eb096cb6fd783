/*
 * Keeps daily usage groups whose Duration is at least a given minimum.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.Group {
    public class MinTimeOfActivityFilter : IFilter<UnifiedApplicationUsageGroupDaily> {
        private readonly int _minDuration;

        public MinTimeOfActivityFilter(int minDuration) {
            _minDuration = minDuration;
        }

        /// <summary>
        /// Inclusive: with _minDuration 60, a group of exactly 60 passes and one of 59 does not.
        /// </summary>
        public Expression<Func<UnifiedApplicationUsageGroupDaily, bool>> Filter => x => x.Duration >= _minDuration;
    }
}
