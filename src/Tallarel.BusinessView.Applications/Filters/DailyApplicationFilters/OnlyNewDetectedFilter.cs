/*
 * Filter keeping daily activity rows whose application was first detected within the given range,
 * with both ends inclusive.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Applications.Filters.DailyApplicationFilters
{
    public class OnlyNewDetectedFilter : IFilter<DomainModel.Applications.UserDailyApplicationActivity>
    {
        private readonly DateTime _dateFrom;
        private readonly DateTime _dateTo;

        public OnlyNewDetectedFilter(DateTime dateFrom, DateTime dateTo)
        {
            _dateFrom = dateFrom;
            _dateTo = dateTo;
        }

        /// <summary>
        /// HasValue excludes applications never detected. The bounds keep their time parts, unlike
        /// ActivityDateToFilter, so a dateTo at midnight excludes detections later that same day.
        /// </summary>
        public Expression<Func<DomainModel.Applications.UserDailyApplicationActivity, bool>> Filter
            => x => x.Application.FirstActivityDetectionDate.HasValue &&
                    (x.Application.FirstActivityDetectionDate.Value >= _dateFrom && x.Application.FirstActivityDetectionDate.Value <= _dateTo);
    }
}
