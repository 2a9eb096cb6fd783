/*
 * Ticket assignment filter on department, reported under the Department sub-type, built either
 * from a Department or from a flag alone. Unlike the category filter, WithDepartment is nullable,
 * so a filter made from a Department keeps it null rather than false. This lets the two forms be
 * told apart.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketAssignments
{
    public class TicketAssignmentDepartmentFilter : Filter
    {
        public int DepartmentId { get; protected set; }
        public virtual Department Department { get; protected set; }
        public override FilterType FilterType => new FilterType(TicketAssignmentFilterType.Department);
        public bool? WithDepartment { get; protected set; }

        public TicketAssignmentDepartmentFilter(Department department)
        {
            Department = department;
        }

        public TicketAssignmentDepartmentFilter(bool withDepartment)
        {
            WithDepartment = withDepartment;
        }

        // ReSharper disable once UnusedMember.Local
        protected TicketAssignmentDepartmentFilter()
        {
        }
    }
}
