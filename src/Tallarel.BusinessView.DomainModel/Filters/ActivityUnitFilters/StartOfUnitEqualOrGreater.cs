/*
 * Supplies an inclusive lower-bound predicate on an activity unit's start time, as an expression
 * tree a query provider can translate.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel.Filters.ActivityUnitFilters;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.ActivityUnitFilters {
    public class StartOfUnitEqualOrGreater<T> : IFilter<T> where T : class, IActivityUnit {
        private readonly DateTime _from;

        public StartOfUnitEqualOrGreater(DateTime from) {
            _from = from;
        }

        /// <summary>
        /// The comparison is &gt;=, so a unit starting exactly at _from passes.
        /// </summary>
        public Expression<Func<T, Boolean>> Filter => a => a.StartOfUnit >= _from;
    }
}
