/*
 * Keeps per-user usage rows whose application was first detected inside an inclusive date range.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.User {
    public class OnlyNewDetectedFilter : IFilter<UnifiedApplicationUsage> {
        private readonly DateTime _dateFrom;
        private readonly DateTime _dateTo;

        public OnlyNewDetectedFilter(DateTime dateFrom, DateTime dateTo) {
            _dateFrom = dateFrom;
            _dateTo = dateTo;
        }

        /// <summary>
        /// A detection exactly on _dateFrom or _dateTo passes; if _dateFrom is after _dateTo, no
        /// row passes.
        /// </summary>
        public Expression<Func<UnifiedApplicationUsage, bool>> Filter
            => x => x.Application.FirstDetectionDate >= _dateFrom && x.Application.FirstDetectionDate <= _dateTo;
    }
}
