/*
 * Condition on the group assigned to a ticket, matching a set of user groups through a
 * UserGroupOperator. The requester group condition uses the same operator type, so Subject is what
 * separates the two. A clone shares the group collection object and gets a new Id.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions
{
    public class TicketAssigneeGroupViewCondition : ViewCondition
    {
        public virtual ICollection<UserGroup> Argument { get; set; }
        public UserGroupOperator Operator { get; set; }
        public override Subject Subject => Subject.AssigneeGroup;

        public override ViewCondition CloneWithNewId()
        {
            return new TicketAssigneeGroupViewCondition
            {
                Argument = Argument,
                Operator = Operator
            };
        }
        // ReSharper disable once EmptyConstructor
        public TicketAssigneeGroupViewCondition()
        {
        }
    }
}
