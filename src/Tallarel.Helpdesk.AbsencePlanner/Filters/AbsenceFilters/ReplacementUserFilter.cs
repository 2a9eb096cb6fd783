/*
 * Filter expression keeping absences whose replacement user's id is among the given ids; an empty
 * sequence matches nothing, and the ids are read when the expression runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.AbsencePlanner.Filters.AbsenceFilters
{
    public class ReplacementUserFilter : IFilter<Absence>
    {
        private readonly IEnumerable<int> _ids;

        public ReplacementUserFilter(IEnumerable<int> ids)
        {
            _ids = ids;
        }

        public Expression<Func<Absence, bool>> Filter => absence => _ids.Contains(absence.ReplacementUser.Id);
    }
}
