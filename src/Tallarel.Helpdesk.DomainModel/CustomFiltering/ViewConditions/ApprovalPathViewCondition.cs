/*
 * Condition on a ticket's approval path, matching a set of users through an approval path
 * operator. CloneWithNewId copies only Argument and Operator. The copy gets a fresh Id, keeps
 * Order at 0 and View unset, and shares the same user collection object.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions
{
    public class ApprovalPathViewCondition : ViewCondition
    {
        public virtual ICollection<User> Argument { get; set; }
        public ApprovalPathOperator Operator { get; set; }
        public override Subject Subject => Subject.ApprovalPath;

        public override ViewCondition CloneWithNewId()
        {
            return new ApprovalPathViewCondition
            {
                Argument = Argument,
                Operator = Operator
            };
        }
        // ReSharper disable once EmptyConstructor
        public ApprovalPathViewCondition()
        {
        }
    }
}
