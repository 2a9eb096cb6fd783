/*
 * Turns optional search criteria for absences into a sequence of filter objects, one per criterion
 * that is set.
 */
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.AbsencePlanner.Filters.AbsenceFilters
{
    public class AbsenceSpecification : ISpecification<Absence>
    {
        public int[] AbsentUserId { get; set; }
        public DateTime? MaxEndDate { get; set; }
        public DateTime? MaxStartDate { get; set; }
        public DateTime? MinEndDate { get; set; }
        public DateTime? MinStartDate { get; set; }
        public int[] ReplacementUserId { get; set; }

        /// <summary>
        /// Yields lazily in a fixed order: start bounds, end bounds, absent users, then replacement
        /// users. Unset dates and null arrays add nothing, so an empty specification yields no
        /// filters, while an empty array still yields a filter that matches no absence. Example:
        /// setting only MinStartDate and AbsentUserId gives two filters.
        /// </summary>
        public IEnumerable<IFilter<Absence>> AsEnumerableFilters()
        {
            if (MinStartDate.HasValue)
                yield return new MinStartDateFilter(MinStartDate.Value);
            if (MaxStartDate.HasValue)
                yield return new MaxStartDateFilter(MaxStartDate.Value);
            if (MinEndDate.HasValue)
                yield return new MinEndDateFilter(MinEndDate.Value);
            if (MaxEndDate.HasValue)
                yield return new MaxEndDateFilter(MaxEndDate.Value);
            if (AbsentUserId != null)
                yield return new AbsentUserFilter(AbsentUserId);
            if (ReplacementUserId != null)
                yield return new ReplacementUserFilter(ReplacementUserId);
        }
    }
}
