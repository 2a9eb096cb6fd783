/*
 * Filters a queryable set of targets by an automation's conditions. Each condition is turned into
 * a filter expression by the injected builder whose ConditionType matches the condition's entity
 * type. With the All quantifier the filters are chained, so a target must pass every one.
 * Otherwise each filter runs on its own and the matches are unioned.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.Automations.Tickets.FilterBuilders;
using Tallarel.Helpdesk.DomainModel.Automations;

namespace Tallarel.Helpdesk.Automations
{
    internal class AutomationTargetsProvider : IAutomationTargetsProvider
    {
        private readonly IEnumerable<IFilterBuilder> _allFilterBuilders;
        
        public AutomationTargetsProvider(IEnumerable<IFilterBuilder> allFilterBuilders)
        {
            _allFilterBuilders = allFilterBuilders;
        }
        
        public IEnumerable<TTarget> GetFilteredTargets<TTarget>(Automation automation, IQueryable<TTarget> targetTickets)
        {
            var filters = automation.Conditions
                .Select(ConditionToFilter<TTarget>);

            // Chaining Where on the IQueryable seed composes all filters into one query; with no
            // conditions the input set comes back unfiltered.
            if (automation.Quantifier == Quantifier.All)
            {
                return filters.Aggregate(targetTickets, 
                    (current, filter) => current.Where(filter));
            }

            // For any other quantifier, the sequence starts empty and each filter's matches are
            // unioned in, so a target passing at least one condition is kept. With no conditions
            // the result is empty.
            return filters.Aggregate(Enumerable.Empty<TTarget>(), 
                (current, filter) => current.Union(targetTickets.Where(filter))).Distinct();
        }

        private Expression<Func<TTarget, bool>> ConditionToFilter<TTarget>(AutomationCondition condition)
        {
            var conditionType = condition.GetType();
            // Builders are matched on the condition's entity type, looking through an Entity
            // Framework proxy of a stored condition.
            var filterBuilder = _allFilterBuilders
                .FirstOrDefault(builder => builder.ConditionType == ObjectContext.GetObjectType(conditionType));

            // An unmatched condition throws during the call, because Aggregate enumerates the
            // filters at once.
            if (filterBuilder == null)
            {
                throw new NotSupportedException($"FilterBuilder for conditionType \"{conditionType.FullName}\" not found.");
            }
            
            return filterBuilder.BuildFilter<TTarget>(condition);
        }
    }
}
