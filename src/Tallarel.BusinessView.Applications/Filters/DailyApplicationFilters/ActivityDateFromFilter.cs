/*
 * Filter that keeps daily activity records whose StartOfUnit falls on or after the calendar day of
 * a given date.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Applications.Filters.DailyApplicationFilters
{
    public class ActivityDateFromFilter : IFilter<UserDailyApplicationActivity>
    {
        private readonly DateTime _activityDateFrom;

        public ActivityDateFromFilter(DateTime activityDateFrom)
        {
            _activityDateFrom = activityDateFrom;
        }

        /// <summary>
        /// Date drops the time of day, so a bound of 14:30 still admits records that start at
        /// midnight that day and later.
        /// </summary>
        public Expression<Func<UserDailyApplicationActivity, bool>> Filter { get { return x => x.StartOfUnit >= _activityDateFrom.Date; } }
    }
}
