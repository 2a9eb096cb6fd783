/*
 * Builds a predicate that keeps activity units whose user id appears in a given set of ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.ActivityUnitFilters {
    public class UsersListFilter<T> : IFilter<T> where T : class, IActivityUnit {
        private readonly IEnumerable<int> _userIds;
        public UsersListFilter(IEnumerable<int> userIds) {
            // ToList copies the ids once, so a lazy input is not re-enumerated on each use and
            // later changes to the source do not reach the filter.
            _userIds = userIds.ToList();
        }

        /// <summary>
        /// With an empty id list, Contains is false for every unit, so nothing passes.
        /// </summary>
        public Expression<Func<T, bool>> Filter => a => _userIds.Contains(a.UserId);
    }
}
