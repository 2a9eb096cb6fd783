/*
 * Counts ticket events for each saved filter in one filter group, so that each filter id maps to
 * the number of events it would match. BuildStats chooses a branch from the group's
 * TicketEventFilterType. Each branch fetches events through GetItemsToStatisticsOfType, which
 * applies the shared conditions and the active filters, minus any listed filter types. It then
 * counts per date threshold, per initiator or per event type. The constructor only stores its
 * inputs, and all querying happens when BuildStats runs.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters;
using Tallarel.nVision.Web.DomainCore;
using TicketEventInitiatorFilter = Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent.TicketEventInitiatorFilter;

namespace Tallarel.HelpDesk.App.Service.Automation.CustomFiltering.Stats
{
    public class TicketEventFilterStatsBuilder : IFilterStatsBuilder
    {
        /// <summary>
        /// Conditions that are passed unchanged to every stats query, whichever branch runs.
        /// </summary>
        private readonly IEnumerable<Expression<Func<TicketEvent, bool>>> _conditions;
        /// <summary>
        /// The key selects the branch in BuildStats, and the value holds the saved filters whose
        /// counts are reported.
        /// </summary>
        private readonly KeyValuePair<FilterType, List<Filter>> _filterGroup;
        /// <summary>
        /// Currently active filters; some branches drop certain filter types before querying.
        /// </summary>
        private readonly IEnumerable<IFilter<TicketEvent>> _filters;

        private readonly ITicketEventRepository _ticketEventRepository;
        private readonly IUserFilterRepository _userFilterRepository;

        public TicketEventFilterStatsBuilder(ITicketEventRepository ticketEventRepository,
                                             IUserFilterRepository userFilterRepository,
                                             IEnumerable<Expression<Func<TicketEvent, bool>>> conditions,
                                             IEnumerable<IFilter<TicketEvent>> filters,
                                             KeyValuePair<FilterType, List<Filter>> filterGroup)
        {
            _ticketEventRepository = ticketEventRepository;
            _userFilterRepository = userFilterRepository;

            _conditions = conditions;
            _filters = filters;
            _filterGroup = filterGroup;
        }

        public IEnumerable<KeyValuePair<Guid, int>> BuildStats()
        {
            switch (_filterGroup.Key.TicketEventFilterType)
            {
                case TicketEventFilterType.Date:
                    // No filter types are excluded here, so each date filter's count falls within
                    // the events the active filters already match.
                    var allTicketEvents =
                        GetItemsToStatisticsOfType(TicketEventFilterType.Date);

                    // Each date filter adds its own CreationDate threshold to the same base query,
                    // so a filter with a later since date never counts more events than one with
                    // an earlier date.
                    return _filterGroup.Value
                                       .OfType<TicketEventDateFilter>()
                                       .ToDictionary(f => f.Id,
                                                     f => allTicketEvents
                                                         .Where(GetFilterFunc(f))
                                                         .Count());

                case TicketEventFilterType.Initiator:
                    // Initiator and origin filters are left out so the counts are not narrowed to
                    // whichever initiator is currently selected. Only User-origin events are
                    // counted, keyed by user id; for example, three events by user A and one by
                    // user B give {A: 3, B: 1}.
                    var initiatorStats = GetItemsToStatisticsOfType(TicketEventFilterType.Initiator,
                                                                    typeof(Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters.TicketEventInitiatorFilter),
                                                                    typeof(OriginUserFilter),
                                                                    typeof(OriginTypeFilter))
                                         .Where(x => x._originType == Helpdesk.DomainModel.OriginType.User)
                                         .Select(x => x.User.Id)
                                         .GroupBy(u => u)
                                         .Select(grouping => new {grouping.Key, Count = grouping.Count()})
                                         .ToDictionary(grouping => grouping.Key, grouping => grouping.Count);

                    // Initiator filters are read from the repository rather than from
                    // _filterGroup. Initiator is included before ToList so that f.Initiator.Id can
                    // be read in memory. A filter whose user has no events gets 0.
                    var initiatorFiltersStats = _userFilterRepository
                                                .GetAll()
                                                .OfType<TicketEventInitiatorFilter>()
                                                .Include(f => f.Initiator)
                                                .Where(f => f.Initiator != null)
                                                .ToList()
                                                .ToDictionary(f => f.Id,
                                                              f => initiatorStats.ContainsKey(f.Initiator.Id)
                                                                  ? initiatorStats[f.Initiator.Id]
                                                                  : 0);

                    // Single needs exactly one filter in the group with no Initiator; having none
                    // or several throws InvalidOperationException.
                    var othersInitiatorsFilter = _filterGroup.Value
                                                             .OfType<TicketEventInitiatorFilter>()
                                                             .Single(f => f.Initiator == null);

                    // Unlike the per-user query, OriginTypeFilter stays applied here, and every
                    // event whose origin is not User is counted. The indexer adds this filter's
                    // entry or overwrites an existing one.
                    initiatorFiltersStats[othersInitiatorsFilter.Id] = GetItemsToStatisticsOfType(
                                                                                                   TicketEventFilterType.Initiator,
                                                                                                   typeof(
                                                                                                       Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters.TicketEventInitiatorFilter),
                                                                                                   typeof(
                                                                                                       OriginUserFilter))
                                                                       .Where(x => x._originType != Helpdesk.DomainModel.OriginType.User)
                                                                       .Select(x => x.Id)
                                                                       .Count();
                    return initiatorFiltersStats;

                case TicketEventFilterType.EventType:
                    // Events are grouped by Type in the query; a filter whose event type never
                    // appears gets 0 below.
                    var eventTypesStats = GetItemsToStatisticsOfType(TicketEventFilterType.EventType)
                                          .Select(x => x.Type)
                                          .GroupBy(t => t)
                                          .Select(grouping => new {grouping.Key, Count = grouping.Count()})
                                          .ToDictionary(grouping => grouping.Key, grouping => grouping.Count);

                    return _filterGroup.Value
                                       .OfType<TicketEventTheEventFilter>()
                                       .ToDictionary(f => f.Id,
                                                     f => eventTypesStats.ContainsKey(f.EventType)
                                                         ? eventTypesStats[f.EventType]
                                                         : 0);

                default:
                    // Filter types without a branch above have no stats.
                    throw new ArgumentOutOfRangeException("Invalid ticket event filter type");
            }
        }

        private Expression<Func<TicketEvent, bool>> GetFilterFunc(TicketEventDateFilter filter)
        {
            // The since date is computed once, when the expression is built, and captured as a
            // constant, so every event in the query is compared against the same moment.
            var sinceDate = filter.DateFilterType.GetSinceDate();
            return ticketEvent => ticketEvent.CreationDate >= sinceDate;
        }

        private IQueryable<TicketEvent> GetItemsToStatisticsOfType(TicketEventFilterType type,
                                                                   params Type[] withoutFilters)
        {
            // Exclusion compares exact runtime types, so a subclass of a listed type is still
            // applied; with no types listed, every filter stays. The Where is lazy and is
            // evaluated only when GetItems enumerates it.
            var filtersToApply = _filters.Where(filter => !withoutFilters.Any(withoutFilter => filter.GetType().Equals(withoutFilter)));
            
            return new FilteringItemsForStatsService<TicketEvent>(_ticketEventRepository)
                                                .GetItems(_conditions, filtersToApply, type);
        }
    }
}
