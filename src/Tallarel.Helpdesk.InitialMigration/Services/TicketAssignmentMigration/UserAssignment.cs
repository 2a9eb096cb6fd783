/*
 * Holds one user's department access as parsed from access rights: a default-department flag with
 * an exclusion list, or an explicit list of assigned departments. The constructor starts both
 * lists empty, so callers can read Count without null checks.
 */
namespace Tallarel.Helpdesk.InitialMigration.Services.TicketAssignmentMigration
{
    public class DepartmentAssignment
    {
        public DepartmentAssignment()
        {
            IsDefaultDepartmentAssigned = false;
            AssignedDepartmentList = new System.Collections.Generic.List<int>();
            ExcludedDepartmentList = new System.Collections.Generic.List<int>();
        }
        public System.Collections.Generic.List<int> AssignedDepartmentList { get; set; }
        public System.Collections.Generic.List<int> ExcludedDepartmentList { get; set; }
        public bool IsDefaultDepartmentAssigned { get; set; }
    }

    public class UserAssignment
    {
        public DepartmentAssignment AssignedDepartments { get; set; }
        public int UserId { get; set; }
    }
}
