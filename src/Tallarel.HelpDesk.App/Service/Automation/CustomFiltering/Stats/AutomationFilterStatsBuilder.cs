/*
 * Counts, for each filter in one automation filter group, how many automations match that filter's
 * value, and returns the filter ids paired with those counts. BuildStats switches on the group's
 * automation filter type and fetches matching automations from FilteringItemsForStatsService,
 * using the stored conditions and filters plus that type. It tallies the automations by active
 * flag, trigger or action type, then maps every filter of the matching subclass in the group to
 * its tally, or to 0. The constructor only stores its arguments, so each BuildStats call builds a
 * new service and calls GetItems again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.Automations;
using Tallarel.HelpDesk.Domain.Service.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Automations;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.HelpDesk.App.Service.Automation.CustomFiltering.Stats
{
    public class AutomationFilterStatsBuilder:IFilterStatsBuilder
    {
        private readonly IAutomationRepository _automationRepository;
        private readonly IEnumerable<Expression<Func<Tallarel.Helpdesk.DomainModel.Automations.Automation, bool>>> _conditions;
        private readonly IEnumerable<IFilter<Tallarel.Helpdesk.DomainModel.Automations.Automation>> _filters;
        /// <summary>
        /// Key selects the switch branch; Value holds the filters whose ids become the keys of the
        /// result, and entries of other filter subclasses are dropped by OfType.
        /// </summary>
        private readonly KeyValuePair<FilterType, List<Filter>> _filterGroup;

        public AutomationFilterStatsBuilder(IAutomationRepository automationRepository,
            IEnumerable<Expression<Func<Tallarel.Helpdesk.DomainModel.Automations.Automation, bool>>> conditions, 
            IEnumerable<IFilter<Tallarel.Helpdesk.DomainModel.Automations.Automation>> filters, 
            KeyValuePair<FilterType, List<Filter>> filterGroup)
        {
            _automationRepository = automationRepository;
            _conditions = conditions;
            _filters = filters;
            _filterGroup = filterGroup;
        }

        public IEnumerable<KeyValuePair<Guid, int>> BuildStats()
        {
            switch (_filterGroup.Key.AutomationFilterType)
            {
                case AutomationFilterType.Status:
                    // Only IsActive is projected before ToList, so the grouping runs in memory
                    // over booleans and the map has at most two keys, true and false.
                    var statsOfActiveAndInactiveAutomations = new FilteringItemsForStatsService<Tallarel.Helpdesk.DomainModel.Automations.Automation>(_automationRepository)
                        .GetItems(_conditions, _filters, AutomationFilterType.Status)
                        .Select(x=>x.IsActive)
                        .ToList()
                        .GroupBy(x => x)
                        .Select(grouping => new {IsActive = grouping.Key, Count = grouping.Count()})
                        .ToDictionary(grouping => grouping.IsActive, grouping => grouping.Count);

                    // A status filter whose IsActive value no matching automation has gets 0, and
                    // filters that share an Id make ToDictionary throw.
                    return _filterGroup.Value
                        .OfType<AutomationStatusFilter>()
                        .ToDictionary(f => f.Id, f => statsOfActiveAndInactiveAutomations.ContainsKey(f.IsActive) ? statsOfActiveAndInactiveAutomations[f.IsActive] : 0);
                case AutomationFilterType.Trigger:
                    // Counts automations per trigger value, projected and materialized the same
                    // way as the status branch before grouping in memory.
                    var statsOfAutomationTriggers = new FilteringItemsForStatsService<Tallarel.Helpdesk.DomainModel.Automations.Automation>(_automationRepository)
                        .GetItems(_conditions, _filters, AutomationFilterType.Trigger)
                        .Select(x=>x.AutomationTrigger)
                        .ToList()
                        .GroupBy(x=>x)
                        .Select(grouping => new {Trigger = grouping.Key, Count = grouping.Count()})
                        .ToDictionary(grouping => grouping.Trigger, grouping => grouping.Count);
                    
                    return _filterGroup.Value
                        .OfType<AutomationTriggerFilter>()
                        .ToDictionary(f => f.Id, f => statsOfAutomationTriggers.ContainsKey(f.Trigger) ? statsOfAutomationTriggers[f.Trigger] : 0);
                case AutomationFilterType.Action:
                    // The Distinct inside SelectMany makes each automation count once per action
                    // type it contains. An automation whose actions have types A, A and B adds 1
                    // to A and 1 to B, so each count is the number of automations using that type,
                    // not the number of actions.
                    var statsOfAutomationActionRuns = new FilteringItemsForStatsService<Tallarel.Helpdesk.DomainModel.Automations.Automation>(_automationRepository)
                        .GetItems(_conditions, _filters, AutomationFilterType.Action)
                        .ToList()
                        .SelectMany(x => x.Actions.Select(action => action.Type).Distinct())
                        .ToList()
                        .GroupBy(x=>x)
                        .Select(grouping => new {Action = grouping.Key, Count = grouping.Count()})
                        .ToDictionary(grouping => grouping.Action, grouping => grouping.Count);
                    
                    // Filters are matched on ActionType, and an action type that no matching
                    // automation uses gets 0.
                    return _filterGroup.Value
                        .OfType<AutomationActionFilter>()
                        .ToDictionary(f => f.Id, f => statsOfAutomationActionRuns.ContainsKey(f.ActionType) ? statsOfAutomationActionRuns[f.ActionType] : 0);
            }

            // Reached for any automation filter type other than Status, Trigger or Action.
            throw new ArgumentOutOfRangeException("Invalid ticket event filter type");
        }
    }
}
