/*
 * Join entity linking one user to one department through both Ids and navigation properties.
 */
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;

namespace Tallarel.Helpdesk.DomainModel.Users
{
    public class UserDepartmentAccess
    {
        public int DepartmentId { get; set; }
        public int UserId { get; set; }

        public virtual User User { get; set; }
        public virtual Department Department { get; set; }
    }
}
