/*
 * Creates a TicketPriorityFilter for every repository priority that has no such filter in the
 * context yet. It is the counterpart of removing filters whose priority is gone. Priorities are
 * group-joined to the existing priority filters by Id, and each priority with an empty group gets
 * a new filter. The new filters are added through the filter service, and one SaveChanges commits
 * them.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.Priorities;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.Tickets
{
  public class PriorityFiltersCreationService : ICustomFilteringInitializer
  {
    private readonly ICustomFilteringContext _context;
    private readonly IFilterService _filterService;
    private readonly ILogger _logger;
    private readonly IPriorityRepository _priorityRepository;
    private readonly IUnitOfWork _unitOfWork;

    public PriorityFiltersCreationService(ICustomFilteringContext context,
      IPriorityRepository priorityRepository,
      IFilterService filterService,
      IUnitOfWork unitOfWork,
      ILoggerFactory loggerFactory)
    {
      _context = context;
      _priorityRepository = priorityRepository;
      _filterService = filterService;
      _unitOfWork = unitOfWork;
      _logger = loggerFactory.Get();
    }

    public void Initialize()
    {
      // Example: with priorities 1, 2 and 3 and existing filters for 1 and 3, the join leaves only
      // priority 2, so exactly one filter is created.
      var latestPriorities = _priorityRepository.GetAll();

      var priorityCreatingFilterFilters = latestPriorities
        .GroupJoin(_context.Filters.OfType<TicketPriorityFilter>(), p => p.Id, filter => filter.Priority.Id, (priority, filters) => new
          {priority, filters})
        .Where(joined => !joined.filters.Any())
        .Select(joined => joined.priority)
        .ToList()
        .Select(priority => new TicketPriorityFilter(priority));

      // The final Select runs after ToList and stays lazy. Each enumeration, first this Count and
      // then the foreach, therefore constructs a fresh set of TicketPriorityFilter objects, and
      // only those built by the foreach are added.
      _logger.Info($"New priority filters: {priorityCreatingFilterFilters.Count()}");

      foreach (var priorityCreatingFilterFilter in priorityCreatingFilterFilters)
        _filterService.AddFilter(priorityCreatingFilterFilter);

      _unitOfWork.SaveChanges();
    }
  }
}
