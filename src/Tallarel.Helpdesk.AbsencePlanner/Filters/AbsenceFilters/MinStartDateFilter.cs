/*
 * Filter expression keeping absences whose start date is on or after the given date; a start equal
 * to the bound passes.
 */
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.AbsencePlanner.Filters.AbsenceFilters
{
    public class MinStartDateFilter : IFilter<Absence>
    {
        private readonly DateTime _minStartDate;

        public MinStartDateFilter(DateTime minStartDate)
        {
            _minStartDate = minStartDate;
        }

        public Expression<Func<Absence, bool>> Filter => absence =>
            absence.StartDate >= _minStartDate;
    }
}
