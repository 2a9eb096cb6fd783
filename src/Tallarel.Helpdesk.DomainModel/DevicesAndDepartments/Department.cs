/*
 * Holds a department's id, name, soft-delete flag and ticket assignment conditions. The
 * two-argument constructor marks it not deleted, while the empty one leaves every property at its
 * default.
 */
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.nVision.Web.DomainCore;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.DomainModel.DevicesAndDepartments
{
    public class Department : IEntity<int>
    {
        public Department(int id, string name)
        {
            Id = id;
            Name = name;
            Deleted = false;
        }

        public Department()
        {
        }

        public bool Deleted { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

        public virtual ICollection<DepartmentTicketAssignmentCondition> TicketAssignmentConditions { get; set; }
    }
}
