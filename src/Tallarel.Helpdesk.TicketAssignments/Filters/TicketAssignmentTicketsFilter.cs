using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.TicketAssignments.Filters
{
    /// <summary>
    /// Matches only rules whose quantifier is All, regardless of any conditions they hold.
    /// </summary>
    public class TicketAssignmentTicketsFilter : IFilter<TicketAssignment>
    {
        public Expression<Func<TicketAssignment, bool>> Filter
        {
            get { return ta => ta.QuantifierTicketAssignment == QuantifierTicketAssignment.All; }
        }
    }
}
