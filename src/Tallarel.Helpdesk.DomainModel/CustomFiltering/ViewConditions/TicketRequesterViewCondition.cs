/*
 * Condition on a ticket's requester, matching a set of users through a RequesterOperator. The
 * clone copies the operator and the reference to the same user collection object; it gets a new
 * Id, and its Order and View are not carried over.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions
{
    public class TicketRequesterViewCondition : ViewCondition
    {
        public virtual ICollection<User> Argument { get; set; }
        public RequesterOperator Operator { get; set; }
        public override Subject Subject => Subject.Requester;

        public override ViewCondition CloneWithNewId()
        {
            return new TicketRequesterViewCondition
            {
                Argument = Argument,
                Operator = Operator
            };
        }
        // ReSharper disable once EmptyConstructor
        public TicketRequesterViewCondition()
        {
        }
    }
}
