/*
 * Filter expression keeping absences that end on or before the given date; an absence ending
 * exactly at the bound is included.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.AbsencePlanner.Filters.AbsenceFilters
{
    public class MaxEndDateFilter : IFilter<Absence>
    {
        private readonly DateTime _maxEndDate;

        public MaxEndDateFilter(DateTime maxEndDate)
        {
            _maxEndDate = maxEndDate;
        }

        public Expression<Func<Absence, bool>> Filter => absence =>
            absence.EndDate <= _maxEndDate;
    }
}
