/*
 * A ticket assignment condition carrying the collection of requester user groups.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition
{
    public class RequesterUserGroupsTicketAssignmentCondition : TicketAssignmentCondition
    {
        public virtual ICollection<UserGroup> RequesterUserGroups { get; set; }
    }
}
