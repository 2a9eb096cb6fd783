/*
 * Removes ticket priority filters whose priority no longer exists in the priority repository. Each
 * TicketPriorityFilter in the context is group-joined to the repository priorities by priority Id,
 * and a filter with no match counts as stale. Removal goes through the filter service by priority
 * Id, and one SaveChanges commits it.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.Priorities;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.Tickets
{
  public class OldPriorityFiltersRemoveService : ICustomFilteringInitializer
  {
    private readonly ICustomFilteringContext _context;
    private readonly IFilterService _filterService;
    private readonly ILogger _logger;
    private readonly IPriorityRepository _priorityRepository;
    private readonly IUnitOfWork _unitOfWork;

    public OldPriorityFiltersRemoveService(
      ICustomFilteringContext context,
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

    /// <summary>
    /// For example, with filters for priorities 1, 2 and 5 and repository priorities 1 and 2, only
    /// the filter for priority 5 has an empty group and is removed.
    /// </summary>
    public void Initialize()
    {
      var oldTicketPriorityFilterStatuses = _context.Filters
        .OfType<TicketPriorityFilter>()
        .GroupJoin(_priorityRepository.GetAll(), filter => filter.Priority.Id, priority => priority.Id,
          (filter, priorities) => new { filter, hasPriorities = priorities.Any() })
        .Where(joined => !joined.hasPriorities)
        .Select(joined => joined.filter)
        .ToList();

      _logger.Info($"Priority filters to remove: {oldTicketPriorityFilterStatuses.Count()}");

      // RemovePriorityFilter is given the priority Id rather than the filter object, so what
      // exactly is removed for that Id is up to the filter service.
      foreach (var oldFilter in oldTicketPriorityFilterStatuses)
        _filterService.RemovePriorityFilter(oldFilter.Priority.Id);

      // The save happens once, after all removals have been requested.
      _unitOfWork.SaveChanges();
    }
  }
}
