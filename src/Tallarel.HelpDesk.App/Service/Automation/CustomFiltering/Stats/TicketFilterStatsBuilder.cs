/*
 * Counts how many tickets fall under each filter in one filter group, given the conditions and
 * filters passed in. BuildStats reads the group's ticket filter type and asks
 * FilteringItemsForStatsService for tickets of that type. For status, approval decision, category,
 * priority and assignee it groups the tickets by the matching property and looks up each filter's
 * count. Date filters are counted one at a time with a predicate from the query factory. The
 * result maps each filter Id to its count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Approvals;

namespace Tallarel.HelpDesk.App.Service.Automation.CustomFiltering.Stats
{
  public class TicketFilterStatsBuilder : IFilterStatsBuilder
  {
    private readonly IEnumerable<Expression<Func<Ticket, bool>>> _conditions;
    /// <summary>
    /// The key selects the branch in BuildStats and the value holds the filters to count; entries
    /// of another filter class are dropped by OfType in each branch.
    /// </summary>
    private readonly KeyValuePair<FilterType,List<Filter>> _filterGroup;
    private readonly IEnumerable<IFilter<Ticket>> _filters;
    private readonly ITicketFilterQueryFactory _ticketFilterQueryFactory;
    private readonly ITicketRepository _ticketRepository;

    public TicketFilterStatsBuilder(
      ITicketRepository ticketRepository,
      ITicketFilterQueryFactory ticketFilterQueryFactory,
      IEnumerable<Expression<Func<Ticket, bool>>> conditions,
      IEnumerable<IFilter<Ticket>> filters,
      KeyValuePair<FilterType,List<Filter>> filterGroup)
    {
      _ticketRepository = ticketRepository;
      _ticketFilterQueryFactory = ticketFilterQueryFactory;
      _conditions = conditions;
      _filters = filters;
      _filterGroup = filterGroup;
    }

    /// <summary>
    /// Returns filter Id to ticket count, with an entry for every filter of the matching class. For
    /// example, with status filters for Open and Closed and three tickets that are all Open, the
    /// result is {OpenId: 3, ClosedId: 0}. ToDictionary throws if two filters share an Id.
    /// </summary>
    public IEnumerable<KeyValuePair<Guid, int>> BuildStats()
    {
      // A group with no ticket filter type skips the switch and ends at the exception below.
      if (_filterGroup.Key.TicketFilterType != null)
      {
        switch (_filterGroup.Key.TicketFilterType.Value)
        {
          case TicketFilterType.Status:
            var statusStats = new FilteringItemsForStatsService<Ticket>(_ticketRepository)
              .GetItems(_conditions, _filters, TicketFilterType.Status).GroupBy(t => t.Status)
              .Select(grouping => new {grouping.Key, Count = grouping.Count()})
              .ToDictionary(grouping => grouping.Key, grouping => grouping.Count);
            // Statuses with no tickets are absent from statusStats, so the ContainsKey check gives
            // those filters 0 instead of a missing-key error.
            return _filterGroup.Value.OfType<TicketStatusFilter>().ToDictionary(f => f.Id,
              f => statusStats.ContainsKey(f.TicketStatus) ? statusStats[f.TicketStatus] : 0);

          case TicketFilterType.ApprovalDecision:
            var approvalDecisionStats = new FilteringItemsForStatsService<Ticket>(_ticketRepository)
              .GetItems(_conditions, _filters, TicketFilterType.ApprovalDecision)
              .GroupBy(t => t.ApprovalDecisionResult)
              // ToFilter has no SQL form, so the groups are read before their keys are mapped.
              .AsEnumerable()
              .Select(grouping => new
              {
                Key = grouping.Key.ToFilter(),                
                Count = grouping.Count()
              })
              .ToDictionary(grouping => grouping.Key, grouping => grouping.Count);
            // Keys here are the ToFilter results, so each filter is matched on its
            // ApprovalResultType; a type no ticket produced gets 0.
            return _filterGroup.Value.OfType<TicketApprovalDecisionFilter>().ToDictionary(f => f.Id,
              f => approvalDecisionStats.ContainsKey(f.ApprovalResultType)
                    ? approvalDecisionStats[f.ApprovalResultType]
                    : 0);

          case TicketFilterType.Category:
            var categoryStats = new FilteringItemsForStatsService<Ticket>(_ticketRepository)
              .GetItems(_conditions, _filters, TicketFilterType.Category).
              GroupBy(t => t.Category.Id)
              .Select(grouping => new {grouping.Key, Count = grouping.Count()})
              .ToDictionary(grouping => grouping.Key, grouping => grouping.Count);
            // Categories are matched by Id, not by object, so a filter's Category only needs the
            // right Id to find its count.
            return _filterGroup.Value.OfType<TicketCategoryFilter>().ToDictionary(f => f.Id,
              f => categoryStats.ContainsKey(f.Category.Id) ? categoryStats[f.Category.Id] : 0);

          case TicketFilterType.Priority:
            var priorityStats = new FilteringItemsForStatsService<Ticket>(_ticketRepository)
              .GetItems(_conditions, _filters, TicketFilterType.Priority).GroupBy(t => t.Priority.Id)
              .Select(grouping => new {grouping.Key, Count = grouping.Count()})
              .ToDictionary(grouping => grouping.Key, grouping => grouping.Count);
            return _filterGroup.Value.OfType<TicketPriorityFilter>().ToDictionary(f => f.Id,
              f => priorityStats.ContainsKey(f.Priority.Id) ? priorityStats[f.Priority.Id] : 0);

          case TicketFilterType.Assignee:
            // Tickets with no assignee are removed before grouping, so they count toward no
            // assignee filter and t.Assignee.Id is never read on them.
            var assigneeStats = new FilteringItemsForStatsService<Ticket>(_ticketRepository)
              .GetItems(_conditions, _filters,TicketFilterType.Assignee).Where(t=>t.Assignee!=null).GroupBy(t => t.Assignee.Id)
              .Select(grouping => new {grouping.Key, Count = grouping.Count()})
              .ToDictionary(grouping => grouping.Key, grouping => grouping.Count);
            return _filterGroup.Value.OfType<TicketAssigneeFilter>().ToDictionary(f => f.Id,
              f => assigneeStats.ContainsKey(f.Assignee.Id) ? assigneeStats[f.Assignee.Id] : 0);
              // Date filters share no single grouping key, so each filter runs its own predicate
              // over the same ticket set. One ticket can then count toward several date filters,
              // and the counts need not add up to the ticket total.
              case TicketFilterType.Date:
                  var allTickets = new FilteringItemsForStatsService<Ticket>(_ticketRepository).
                      GetItems(_conditions, _filters, TicketFilterType.Date);
              return _filterGroup.Value.OfType<TicketDateFilter>().
                  ToDictionary(f => f.Id,
                  f => allTickets.Where(
                    _ticketFilterQueryFactory.GetFilterFunc(f)).Count());
        }


      }

      // Reached when the type is null or is not one of the six values handled above.
      throw new ArgumentOutOfRangeException("Invalid ticket filter type");
    }
  }
}
