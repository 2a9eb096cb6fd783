/*
 * Keeps daily usage groups whose application was first detected inside a date range, so only
 * applications newly seen in that window remain.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.Group {
    public class OnlyNewDetectedFilter : IFilter<UnifiedApplicationUsageGroupDaily> {
        private readonly DateTime _dateFrom;
        private readonly DateTime _dateTo;

        public OnlyNewDetectedFilter(DateTime dateFrom, DateTime dateTo) {
            _dateFrom = dateFrom;
            _dateTo = dateTo;
        }

        /// <summary>
        /// Both bounds are inclusive; a detection exactly on _dateFrom or _dateTo passes, and if
        /// _dateFrom is after _dateTo no group passes.
        /// </summary>
        public Expression<Func<UnifiedApplicationUsageGroupDaily, bool>> Filter
            => x => x.Application.FirstDetectionDate >= _dateFrom && x.Application.FirstDetectionDate <= _dateTo;
    }
}
