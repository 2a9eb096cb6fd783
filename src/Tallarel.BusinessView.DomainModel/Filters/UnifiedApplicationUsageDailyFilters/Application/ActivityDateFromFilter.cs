/*
 * Keeps daily application activity rows whose StartOfUnit is on or after a given date, as an
 * expression tree so the comparison can run inside the query.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.Application {
    public class ActivityDateFromFilter : IFilter<UserDailyApplicationActivity> {
        private readonly DateTime _activityDateFrom;

        public ActivityDateFromFilter(DateTime activityDateFrom) {
            _activityDateFrom = activityDateFrom;
        }

        /// <summary>
        /// Inclusive: a row whose StartOfUnit equals _activityDateFrom passes.
        /// </summary>
        public Expression<Func<UserDailyApplicationActivity, bool>> Filter => x => x.StartOfUnit >= _activityDateFrom;
    }
}
