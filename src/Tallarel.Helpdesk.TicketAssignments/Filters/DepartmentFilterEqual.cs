using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.TicketAssignments.Filters
{
    /// <summary>
    /// Matches rules that could apply to a ticket from any of the given departments: All rules,
    /// and Selected rules whose department condition takes a set department (any, or one of the
    /// listed ones) or that have no department condition.
    /// </summary>
    public class DepartmentFilterEqual : IFilter<TicketAssignment>
    {
        private readonly IEnumerable<int> _ids;

        public DepartmentFilterEqual(IEnumerable<int> ids)
        {
            _ids = ids;
        }

        public Expression<Func<TicketAssignment, bool>> Filter => ta =>
            ta.QuantifierTicketAssignment == QuantifierTicketAssignment.All ||
            (ta.QuantifierTicketAssignment == QuantifierTicketAssignment.Selected &&
             (ta.TicketAssignmentConditions.OfType<DepartmentTicketAssignmentCondition>().Any(c =>
                  c.AssignmentDepartmentCondition == TicketAssignmentDepartmentCondition.IsSet ||
                  ((c.AssignmentDepartmentCondition == TicketAssignmentDepartmentCondition.IsSetAndEqual ||
                    c.AssignmentDepartmentCondition == TicketAssignmentDepartmentCondition.IsNotSetOrSetAndEqual) &&
                   c.Departments.Any(d => _ids.Contains(d.Id)))) ||
              !ta.TicketAssignmentConditions.OfType<DepartmentTicketAssignmentCondition>().Any()));
    }
}
