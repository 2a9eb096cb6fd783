/*
 * Turns an optional user id and an optional exact unit start time into filters over any activity
 * unit type; each criterion left null yields no filter.
 */
using System;
using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters
{
    public class UserActivityUnitForUserByDateTimeSpecification<T> : ISpecification<T> where T : class, IActivityUnit
    {
        public int? IdUser { get; set; }

        public DateTime? StartOfUnitDateTime { get; set; }

        public IEnumerable<IFilter<T>> AsEnumerableFilters()
        {
            if (IdUser != null)
            {
                yield return new ActivityUnitFilters.UserFilter<T>(IdUser.Value);
            }
            // Matches a single start time, unlike the bounds of the range specification.
            if (StartOfUnitDateTime != null)
            {
                yield return new ActivityUnitFilters.StartOfUnitEqual<T>(StartOfUnitDateTime.Value);
            }
        }
    }
}
