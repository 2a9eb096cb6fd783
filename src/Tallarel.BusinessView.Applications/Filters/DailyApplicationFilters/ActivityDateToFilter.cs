/*
 * Filter keeping daily activity rows whose StartOfUnit is on or before the end date at midnight.
 */
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.BusinessView.Applications.Filters.DailyApplicationFilters
{
    public class ActivityDateToFilter : IFilter<DomainModel.Applications.UserDailyApplicationActivity>
    {
        private readonly DateTime _activityDateTo;

        public ActivityDateToFilter(DateTime activityDateTo)
        {
            _activityDateTo = activityDateTo;
        }

        /// <summary>
        /// .Date drops the time part. With an end of day D at 14:30, the bound becomes D at 00:00,
        /// so a row starting at D 00:00 passes.
        /// </summary>
        public Expression<Func<DomainModel.Applications.UserDailyApplicationActivity, bool>> Filter => x => x.StartOfUnit <= _activityDateTo.Date;
    }
}
