/*
 * Makes sure the custom filtering context holds a ticket assignment enabled-user filter for each
 * UserEnabled value, true and false. Initialize builds a candidate for both values and skips any
 * value an existing filter of that type already has. It adds the rest through the filter service
 * and commits them together with the unit of work.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketAssignments;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.TicketAssignments
{
    public class UserFiltersCreationService : ICustomFilteringInitializer
    {
        private readonly ICustomFilteringContext _context;
        private readonly IFilterService _filterService;
        private readonly ILogger _logger;
        private readonly IUnitOfWork _unitOfWork;

        public UserFiltersCreationService(ICustomFilteringContext context, IFilterService filterService, IUserService userService, IUnitOfWork unitOfWork, ILoggerFactory loggerFactory)
        {
            _context = context;
            _filterService = filterService;
            _unitOfWork = unitOfWork;
            _logger = loggerFactory.Get();
        }

        public void Initialize()
        {
            // If filters for both true and false already exist, newFilters is empty, nothing is
            // added, and the log reports 0.
            var newFilters = new List<bool> {true, false}
                             .Select(e => new TicketAssignmentEnabledUserFilter(e))
                             .Where(sf => !_context.Filters.OfType<TicketAssignmentEnabledUserFilter>().Select(f => f.UserEnabled).Contains(sf.UserEnabled))
                             .ToList();

            _logger.Info($"New ticket assignment users filters: {newFilters.Count}");

            foreach (var filter in newFilters)
            {
                _filterService.AddFilter(filter);
            }

            // Runs even when no filter was added.
            _unitOfWork.SaveChanges();
        }
    }
}
