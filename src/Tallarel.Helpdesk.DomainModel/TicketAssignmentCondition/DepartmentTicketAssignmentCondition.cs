/*
 * A ticket assignment condition carrying departments plus a TicketAssignmentDepartmentCondition,
 * which is nullable so it can stay unset.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;

namespace Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition
{
    public class DepartmentTicketAssignmentCondition : TicketAssignmentCondition
    {
        public TicketAssignmentDepartmentCondition? AssignmentDepartmentCondition { get; set; }
        public virtual ICollection<Department> Departments { get; set; }
    }
}
