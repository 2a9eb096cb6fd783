using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders
{
    /// <summary>
    /// Filter builder for one condition type: the targets provider picks it by ConditionType and
    /// hands it conditions of that type only.
    /// </summary>
    internal abstract class AFilterBuilder<TCondition> : IFilterBuilder where TCondition : AutomationCondition
    {
        public Type ConditionType => typeof(TCondition);

        public Expression<Func<TTarget, bool>> BuildFilter<TTarget>(AutomationCondition condition)
        {
            return BuildFilter<TTarget>((TCondition)condition);
        }

        protected abstract Expression<Func<TTarget, bool>> BuildFilter<TTarget>(TCondition condition);
    }
}
