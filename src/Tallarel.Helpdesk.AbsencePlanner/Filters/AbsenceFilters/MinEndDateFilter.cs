/*
 * Filter expression keeping absences that end on or after the given date; an absence ending
 * exactly at the bound passes.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.AbsencePlanner.Filters.AbsenceFilters
{
    public class MinEndDateFilter : IFilter<Absence>
    {
        private readonly DateTime _minEndDate;

        public MinEndDateFilter(DateTime minEndDate)
        {
            _minEndDate = minEndDate;
        }

        public Expression<Func<Absence, bool>> Filter => absence =>
            absence.EndDate >= _minEndDate;
    }
}
