/*
 * Condition on the requester's group, matching a set of user groups through a UserGroupOperator.
 * The assignee group condition uses the same operator type, so Subject is what separates the two.
 * A clone shares the group collection object and gets a fresh Id.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions
{
    public class TicketRequesterGroupViewCondition : ViewCondition
    {
        public virtual ICollection<UserGroup> Argument { get; set; }
        public UserGroupOperator Operator { get; set; }
        public override Subject Subject => Subject.RequesterGroup;

        public override ViewCondition CloneWithNewId()
        {
            return new TicketRequesterGroupViewCondition
            {
                Argument = Argument,
                Operator = Operator
            };
        }
        // ReSharper disable once EmptyConstructor
        public TicketRequesterGroupViewCondition()
        {

        }
    }
}
