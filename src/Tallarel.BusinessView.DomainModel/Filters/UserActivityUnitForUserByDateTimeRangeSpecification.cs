/*
 * Turns optional user and time criteria into filters over any activity unit type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters
{
    public class UserActivityUnitForUserByDateTimeRangeSpecification<T> : ISpecification<T> where T : class, IActivityUnit
    {
        public int? IdUser { get; set; }

        public IEnumerable<int> IdUsers { get; set; }

        public DateTime? From { get; set; }
        public DateTime? To { get; set; }

        public IEnumerable<IFilter<T>> AsEnumerableFilters()
        {
            if (IdUser != null)
            {
                yield return new ActivityUnitFilters.UserFilter<T>(IdUser.Value);
            }
            // From feeds a filter named for an inclusive lower bound on unit start, and To feeds
            // one named for a strict upper bound, so From and To can be consecutive midnights to
            // cover one day.
            if (From != null)
            {
                yield return new ActivityUnitFilters.StartOfUnitEqualOrGreater<T>(From.Value);
            }
            if (To != null)
            {
                yield return new ActivityUnitFilters.StartOfUnitLower<T>(To.Value);
            }
            // An empty id list is treated like null and yields no user-list filter.
            if (IdUsers != null && IdUsers.Any())
            {
                yield return new ActivityUnitFilters.UsersListFilter<T>(IdUsers);
            }
        }
    }
}
