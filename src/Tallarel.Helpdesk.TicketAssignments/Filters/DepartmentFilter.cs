using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.TicketAssignments.Filters
{
    /// <summary>
    /// Matches rules holding at least one department condition set to IsSetAndEqual; rules with
    /// no department condition are excluded.
    /// </summary>
    public class DepartmentFilter : IFilter<TicketAssignment>
    {
        public Expression<Func<TicketAssignment, bool>> Filter
        {
            get
            {
                // OfType narrows the condition collection to department conditions before Any, so
                // other condition types never satisfy the test.
                return ta => ta.TicketAssignmentConditions.OfType<DepartmentTicketAssignmentCondition>()
                                                          .Any(x => x.AssignmentDepartmentCondition ==
                                                                    TicketAssignmentDepartmentCondition.IsSetAndEqual);
            }
        }
    }
}
