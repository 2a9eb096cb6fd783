using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.ApprovalPath
{
    internal class FromApprovalPathConditionFilterBuilder : AFilterBuilder<ApprovalPathCondition>
    {
        /// <summary>
        /// Tests a ticket's approval path; targets that are not tickets never match.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(ApprovalPathCondition condition)
        {
            return ApprovalPathFilter.OnTarget<TTarget>(ApprovalPathFilter.Build(condition.Operator, condition.Argument), false);
        }
    }
}
