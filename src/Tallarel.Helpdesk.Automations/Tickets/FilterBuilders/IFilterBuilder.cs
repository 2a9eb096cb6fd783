/*
 * Builds a predicate expression over targets from an automation condition. ConditionType names the
 * condition class a builder handles.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders
{
    public interface IFilterBuilder
    {
        Type ConditionType { get; }
        Expression<Func<TTarget, bool>> BuildFilter<TTarget>(AutomationCondition condition);
    }

}
