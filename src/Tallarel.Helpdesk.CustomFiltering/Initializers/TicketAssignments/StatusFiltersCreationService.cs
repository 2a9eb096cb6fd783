/*
 * Makes sure the custom filtering context holds a ticket assignment status filter for each
 * IsActiveTicketAssignment value, true and false. Initialize builds a candidate for both values
 * and drops any value an existing filter of that type already carries. It adds the remaining
 * candidates through the filter service and commits them with the unit of work.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketAssignments;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.TicketAssignments
{
    public class StatusFiltersCreationService : ICustomFilteringInitializer
    {
        private readonly ICustomFilteringContext _context;
        private readonly IFilterService _filterService;
        private readonly ILogger _logger;
        private readonly IUnitOfWork _unitOfWork;

        public StatusFiltersCreationService(ICustomFilteringContext context, IFilterService filterService, IUnitOfWork unitOfWork, ILoggerFactory loggerFactory)
        {
            _context = context;
            _filterService = filterService;
            _unitOfWork = unitOfWork;
            _logger = loggerFactory.Get();
        }

        public void Initialize()
        {
            // For every candidate the Where queries _context.Filters again. If only a true filter
            // exists, only the false candidate survives, so the count is 1.
            var newFilters = new List<bool> {true, false}
                             .Select(isActive => new TicketAssignmentStatusFilter(isActive))
                             .Where(sf => !_context.Filters.OfType<TicketAssignmentStatusFilter>().Select(f => f.IsActiveTicketAssignment).Contains(sf.IsActiveTicketAssignment))
                             .ToList();

            _logger.Info($"New ticket assignment status filters: {newFilters.Count}");

            foreach (var filter in newFilters)
            {
                _filterService.AddFilter(filter);
            }

            // Runs even when newFilters is empty, and commits all added filters in one call.
            _unitOfWork.SaveChanges();
        }
    }
}
