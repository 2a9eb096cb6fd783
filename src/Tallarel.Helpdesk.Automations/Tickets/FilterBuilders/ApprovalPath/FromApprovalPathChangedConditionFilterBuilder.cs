using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.ApprovalPath
{
    internal class FromApprovalPathChangedConditionFilterBuilder : AFilterBuilder<ApprovalPathChangedCondition>
    {
        /// <summary>
        /// Tests the approval path of a ticket, or of an event's ticket, as it stands after the
        /// change.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(ApprovalPathChangedCondition condition)
        {
            return ApprovalPathFilter.OnTarget<TTarget>(ApprovalPathFilter.Build(condition.Operator, condition.Argument), true);
        }
    }
}
