/*
 * Filter expression that keeps absences whose absent user's id is among the given ids; the
 * sequence is held by reference and read when the expression runs.
 */
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.AbsencePlanner.Filters.AbsenceFilters
{
    public class AbsentUserFilter : IFilter<Absence>
    {
        private readonly IEnumerable<int> _ids;

        public AbsentUserFilter(IEnumerable<int> ids)
        {
            _ids = ids;
        }

        public Expression<Func<Absence, bool>> Filter => absence => _ids.Contains(absence.AbsentUser.Id);
    }
}
