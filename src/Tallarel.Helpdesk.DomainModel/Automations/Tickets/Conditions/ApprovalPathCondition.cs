/*
 * Approval-path condition that pairs an ApprovalPathOperator with a user argument. Its Type is
 * ApprovalPath, taken from the shared base.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class ApprovalPathCondition : AApprovalPathConditionBase
    {
        public ApprovalPathCondition(ApprovalPathOperator @operator, User user)
        {
            Operator = @operator;
            Argument = user;
        }

        protected ApprovalPathCondition()
        {
        }

        public ApprovalPathOperator Operator { get; set; }
    }
}
