/*
 * Keeps per-user usage rows whose Duration reaches a given minimum.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.User {
    public class MinTimeOfActivityFilter : IFilter<UnifiedApplicationUsage> {
        private readonly int _minDuration;

        public MinTimeOfActivityFilter(int minDuration) {
            _minDuration = minDuration;
        }

        /// <summary>
        /// Inclusive: with _minDuration 300, a row of exactly 300 passes and one of 299 does not.
        /// </summary>
        public Expression<Func<UnifiedApplicationUsage, bool>> Filter => x => x.Duration >= _minDuration;
    }
}
