/*
 * Supplies a predicate, as an expression tree, that keeps the assignment rules able to match a
 * ticket that has no department. For example, a Selected rule whose only department condition is
 * IsNotSetOrSetAndEqual passes, while a Selected rule whose department conditions all require some
 * other setting fails.
 */
using System.Linq;
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;

namespace Tallarel.Helpdesk.TicketAssignments.Filters
{
    public class WithoutDepartmentFilter : IFilter<TicketAssignment>
    {
        /// <summary>
        /// Kept as an expression so a LINQ provider can translate it into the query, including the
        /// OfType and Any calls; each read of the property builds a fresh tree.
        /// </summary>
        public Expression<Func<TicketAssignment, bool>> Filter
        {
            get
            {
                // All passes every rule; Selected passes only when a department condition
                // allows no department or any, or when no department condition exists.
                return x =>
                x.QuantifierTicketAssignment == QuantifierTicketAssignment.All ||
                (x.QuantifierTicketAssignment == QuantifierTicketAssignment.Selected &&
                    (x.TicketAssignmentConditions
                     .OfType<DepartmentTicketAssignmentCondition>()
                         .Any(c => (c.AssignmentDepartmentCondition == TicketAssignmentDepartmentCondition.IsNotSet ||
                         c.AssignmentDepartmentCondition == TicketAssignmentDepartmentCondition.IsNotSetOrSetAndEqual)) ||
                    !x.TicketAssignmentConditions
                        .OfType<DepartmentTicketAssignmentCondition>()
                        .Any()));
            }
        }
    }
}
