/*
 * Finds ticket assignee filters whose assignee is not among the users from the user service, or
 * whose matching users are all marked deleted, removes each one through the filter service by
 * assignee id, and saves the unit of work once at the end.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.DomainCore.Logging;

using System.Linq;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.Tickets
{
    public class OldAssigneeFiltersRemoveService: ICustomFilteringInitializer
    {
        private readonly ICustomFilteringContext _context;
        private readonly IFilterService _filterService;
        private readonly ILogger _logger;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;

        public OldAssigneeFiltersRemoveService(ICustomFilteringContext context, 
            IUserService userService,
            IFilterService filterService,
            IUnitOfWork unitOfWork,
            ILoggerFactory loggerFactory)
        {
            _context = context;
            _userService = userService;
            _filterService = filterService;
            _unitOfWork = unitOfWork;
            _logger = loggerFactory.Get();
        }

        public void Initialize()
        {
            var filters = _context.Filters.OfType<TicketAssigneeFilter>();
            
            var users = _userService.GetUsers();
            
            // All returns true for an empty group, so a filter whose assignee id matches no user
            // is removed just like one whose user is deleted; a filter is kept only if at least
            // one matching user is not deleted.
            var oldAssigneeFilters = filters.GroupJoin(users,
                filter => filter.Assignee.Id,
                user => user.Id, 
                (filter, assignees) => new { filter, assignees })
                .Where(joined => joined.assignees.All(ass => ass.Deleted))
                .Select(joined => joined.filter)
                .ToList();
            
            _logger.Info(string.Format("Assignee filters to remove: {0}", oldAssigneeFilters.Count()));
            
            foreach (var filter in oldAssigneeFilters)
            {
                _filterService.RemoveAssigneeFilter(filter.Assignee.Id);
            }

            _unitOfWork.SaveChanges();
        }
    }
}
