/*
 * Filter expression keeping absences that start on or before the given date; the comparison is
 * inclusive, so an equal start date passes.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.AbsencePlanner.Filters.AbsenceFilters
{
    public class MaxStartDateFilter : IFilter<Absence>
    {
        private readonly DateTime _maxStartDate;

        public MaxStartDateFilter(DateTime maxStartDate)
        {
            _maxStartDate = maxStartDate;
        }

        public Expression<Func<Absence, bool>> Filter => absence =>
            absence.StartDate <= _maxStartDate;
    }
}
