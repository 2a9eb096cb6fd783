/*
 * Keeps application activity summaries whose application was first detected inside an inclusive
 * date range, the same test the group and user variants apply to their own row types.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters {
    public class OnlyNewDetectedFilter : IFilter<UnifiedApplicationActivitySummary> {
        private readonly DateTime _dateFrom;
        private readonly DateTime _dateTo;

        public OnlyNewDetectedFilter(DateTime dateFrom, DateTime dateTo) {
            _dateFrom = dateFrom;
            _dateTo = dateTo;
        }

        /// <summary>
        /// If _dateFrom is later than _dateTo, the two conditions cannot both hold and nothing
        /// passes.
        /// </summary>
        public Expression<Func<UnifiedApplicationActivitySummary, bool>> Filter
            => x => x.Application.FirstDetectionDate >= _dateFrom && x.Application.FirstDetectionDate <= _dateTo;
    }
}
