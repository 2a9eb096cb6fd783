/*
 * Builds the ticket-assignment query used for statistics. Filters that IsOfType matches against
 * the given filter type are set aside, and the rest are grouped into conditions by
 * TicketAssignmentFiltersGrouping. Those grouped conditions are merged with the caller's
 * conditions and passed to one repository call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.TicketAssignments.Filters;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
namespace Tallarel.HelpDesk.App.Service.Automation.CustomFiltering
{
    internal class FilteringTicketAsigmnentsForStatsService : FilteringItemsForStatsService<TicketAssignment>
    {
        public FilteringTicketAsigmnentsForStatsService(IFilteringRepository<TicketAssignment> repository) : base(repository)
        {
        }

        public override IQueryable<TicketAssignment> GetItems<TFilterType>(
            IEnumerable<Expression<Func<TicketAssignment, bool>>> conditions, IEnumerable<IFilter<TicketAssignment>> filters,
            TFilterType filterType)
        {
            // Deferred query: it is only enumerated inside GroupFilters.
            var ticketConditions = filters.Where(f => !IsOfType(f, filterType));

            var grouping = new TicketAssignmentFiltersGrouping();
            var groupedFilters = grouping.GroupFilters(ticketConditions);
            // Union drops duplicates by default equality, which for expression instances is
            // reference equality, so the same expression object passed twice appears once.
            var else_filters = conditions.Union(groupedFilters);
            return (_repository.Get(else_filters));
        }
    }
}
