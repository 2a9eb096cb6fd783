/*
 * Supplies an exclusive upper-bound predicate on an activity unit's start time; combined with
 * StartOfUnitEqualOrGreater it gives a half-open range.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.ActivityUnitFilters {
    public class StartOfUnitLower<T> : IFilter<T> where T : class, IActivityUnit {
        private readonly DateTime _to;

        public StartOfUnitLower(DateTime to) {
            _to = to;
        }

        /// <summary>
        /// Strict &lt;, so a unit starting exactly at _to is left out.
        /// </summary>
        public Expression<Func<T, Boolean>> Filter => a => a.StartOfUnit < _to;
    }
}
