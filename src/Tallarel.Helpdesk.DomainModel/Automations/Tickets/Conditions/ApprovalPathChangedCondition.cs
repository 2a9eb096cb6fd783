/*
 * Approval-path condition that pairs an ApprovalPathOperator with a user argument. Its shape
 * matches ApprovalPathCondition, and both report the same type, so only the class tells them
 * apart.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class ApprovalPathChangedCondition : AApprovalPathConditionBase
    {
        public ApprovalPathChangedCondition(ApprovalPathOperator @operator, User user)
        {
            Operator = @operator;
            Argument = user;
        }

        protected ApprovalPathChangedCondition()
        {
        }

        public ApprovalPathOperator Operator { get; set; }
    }
}
