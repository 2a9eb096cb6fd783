/*
 * Two models for a condition on the requester's user group, and both fix their condition type to
 * RequesterUserGroup through the base constructor. The input model takes its arguments as strings,
 * while the read model returns full UserGroup objects.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.RestModels.Resources.Users;

namespace Tallarel.Helpdesk.RestModels.New.TicketAssignment
{
    public class RequesterUserGroupTicketAssignmentConditionModel : BaseTicketAssignmentCondition
    {
        public RequesterUserGroupTicketAssignmentConditionModel()
            : base(TicketAssignmentConditionType.RequesterUserGroup)
        {
        }

        /// <summary>
        /// Marked Required, so validation rejects an input model without an argument list.
        /// </summary>
        [Required]
        public List<string> Arguments { get; set; }
    }

    public class RequesterUserGroupTicketAssignmentConditionGetModel : BaseTicketAssignmentConditionGetModel
    {
        public RequesterUserGroupTicketAssignmentConditionGetModel()
            : base(TicketAssignmentConditionType.RequesterUserGroup)
        {
        }

        [Required]
        public List<UserGroup> Arguments { get; set; }
    }
}
