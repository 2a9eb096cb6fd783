/*
 * Keeps daily website activity rows whose StartOfUnit is on or after a given date, the website
 * counterpart of the application date-from filter.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.Website {
    public class ActivityDateFromFilter : IFilter<UserDailyWebsiteActivity> {
        private readonly DateTime _activityDateFrom;

        public ActivityDateFromFilter(DateTime activityDateFrom) {
            _activityDateFrom = activityDateFrom;
        }

        /// <summary>
        /// Inclusive: a row starting exactly at _activityDateFrom passes.
        /// </summary>
        public Expression<Func<UserDailyWebsiteActivity, bool>> Filter => x => x.StartOfUnit >= _activityDateFrom;
    }
}
