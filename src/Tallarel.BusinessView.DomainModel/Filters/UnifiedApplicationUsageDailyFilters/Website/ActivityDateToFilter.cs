/*
 * Keeps daily website activity rows whose StartOfUnit is on or before a given date.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.Website {
    public class ActivityDateToFilter : IFilter<UserDailyWebsiteActivity> {
        private readonly DateTime _activityDateTo;

        public ActivityDateToFilter(DateTime activityDateTo) {
            _activityDateTo = activityDateTo;
        }

        /// <summary>
        /// Inclusive, unlike StartOfUnitLower: a row starting exactly at _activityDateTo is kept,
        /// so pairing this with the date-from filter gives a closed range.
        /// </summary>
        public Expression<Func<UserDailyWebsiteActivity, bool>> Filter => x => x.StartOfUnit <= _activityDateTo;
    }
}
