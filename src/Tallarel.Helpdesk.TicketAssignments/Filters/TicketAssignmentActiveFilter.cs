/*
 * Restricts ticket assignment rules by their IsActive flag, matching a rule whose flag is among
 * the allowed values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.TicketAssignments.Filters
{
    public class TicketAssignmentActiveFilter : IFilter<TicketAssignment>
    {
        private readonly IEnumerable<bool> _ticketAssignmentActivated;

        public TicketAssignmentActiveFilter(IEnumerable<bool> ticketAssignmentActivated)
        {
            // Distinct leaves at most true and false, so {true, true} matches only active rules,
            // and an empty input matches nothing.
            _ticketAssignmentActivated = ticketAssignmentActivated.Distinct();
        }

        public Expression<Func<TicketAssignment, bool>> Filter
        {
            get { return ta => _ticketAssignmentActivated.Contains(ta.IsActive); }
        }
    }
}
