/*
 * Keeps daily application activity rows whose StartOfUnit is on or before a given date, as an
 * expression tree for the query.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.Application {
    public class ActivityDateToFilter : IFilter<UserDailyApplicationActivity> {
        private readonly DateTime _activityDateTo;

        public ActivityDateToFilter(DateTime activityDateTo) {
            _activityDateTo = activityDateTo;
        }

        /// <summary>
        /// Inclusive, unlike StartOfUnitLower: with _activityDateTo at midnight, a row starting
        /// exactly at midnight stays but one starting later that day is dropped.
        /// </summary>
        public Expression<Func<UserDailyApplicationActivity, bool>> Filter => x => x.StartOfUnit <= _activityDateTo;
    }
}
