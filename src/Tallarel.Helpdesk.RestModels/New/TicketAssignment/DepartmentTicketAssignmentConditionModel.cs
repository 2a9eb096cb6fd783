/*
 * Department assignment condition: its constructor pins Type to Department, Operator is marked
 * required, and Arguments is an optional list of strings.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;

namespace Tallarel.Helpdesk.RestModels.New.TicketAssignment
{
    public class DepartmentTicketAssignmentConditionModel : BaseTicketAssignmentCondition
    {
        public DepartmentTicketAssignmentConditionModel() : base(TicketAssignmentConditionType.Department)
        {
        }

        public List<string> Arguments { get; set; }

        [Required]
        public TicketAssignmentDepartmentCondition Operator { get; set; }
    }
}
