/*
 * Adds a TicketEventDateFilter for each DateFilterType value that has no date filter of that type
 * in the context yet. It then logs how many were added and saves them. Types that already exist
 * are skipped, so running Initialize again adds nothing unless the enum gains values.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.TicketEvents
{
  public class DateFilterCreationService : ICustomFilteringInitializer
  {
    private readonly ICustomFilteringContext _context;
    private readonly IFilterService _filterService;
    private readonly ILogger _logger;
    private readonly IUnitOfWork _unitOfWork;

    public DateFilterCreationService(ICustomFilteringContext context,
      IFilterService filterService,
      IUnitOfWork unitOfWork,
      ILoggerFactory loggerFactory)
    {
      _context = context;
      _filterService = filterService;
      _unitOfWork = unitOfWork;
      _logger = loggerFactory.Get();
    }

    /// <summary>
    /// One candidate is built per enum value, and a candidate is kept only if its DateFilterType is
    /// absent from the context's date filters. ToList fixes the set before any AddFilter call, so
    /// the logged count matches what is added.
    /// </summary>
    public void Initialize()
    {
      // ReSharper disable once SuggestVarOrType_Elsewhere
      var dateFilters = ((DateFilterType[]) Enum.GetValues(typeof(DateFilterType)))
        .Select(x => new TicketEventDateFilter(x)).Where(df =>
          !_context.Filters.OfType<TicketEventDateFilter>().Select(f => f.DateFilterType)
            .Contains(df.DateFilterType))
        .ToList();

      _logger.Info($"New ticket event date filters: {dateFilters.Count}");

      foreach (var ticketEventDateFilter in dateFilters)
        _filterService.AddFilter(ticketEventDateFilter);

      // One SaveChanges commits all additions together, and it still runs when the list is empty.
      _unitOfWork.SaveChanges();
    }
  }
}
