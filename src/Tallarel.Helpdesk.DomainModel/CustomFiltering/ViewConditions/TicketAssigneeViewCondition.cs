/*
 * Condition on a ticket's assignee, matching a set of users through an AssigneeOperator. Cloning
 * copies the operator and the reference to the same user collection; the clone's Id is new and its
 * Order and View are not carried over.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions
{
    public class TicketAssigneeViewCondition : ViewCondition
    {
        public virtual ICollection<User> Argument { get; set; }
        public AssigneeOperator Operator { get; set; }
        public override Subject Subject => Subject.Assignee;

        public override ViewCondition CloneWithNewId()
        {
            return new TicketAssigneeViewCondition
            {
                Argument = Argument,
                Operator = Operator
            };
        }
        // ReSharper disable once EmptyConstructor
        public TicketAssigneeViewCondition()
        {
        }
    }
}
