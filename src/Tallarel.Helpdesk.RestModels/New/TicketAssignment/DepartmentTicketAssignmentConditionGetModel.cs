/*
 * Read model for a department ticket-assignment condition. Its constructor fixes the condition
 * type to Department, and it carries the list of departments plus a required Operator.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.HelpDesk.Domain.Model.Devices.Rest;

namespace Tallarel.Helpdesk.RestModels.New.TicketAssignment
{
    public class DepartmentTicketAssignmentConditionGetModel : BaseTicketAssignmentConditionGetModel
    {
        public DepartmentTicketAssignmentConditionGetModel()
            : base(TicketAssignmentConditionType.Department)
        {
        }

        public List<Tallarel.HelpDesk.Domain.Model.Devices.Rest.Department> Arguments { get; set; }

        [Required]
        public TicketAssignmentDepartmentCondition Operator { get; set; }
    }
}
