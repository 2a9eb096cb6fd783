/*
 * Ensures the context holds one TicketApprovalDecisionFilter per ApprovalResultTypeFilter value
 * and one TicketStatusFilter per TicketStatus value. For each enum, a candidate filter is made per
 * value. A candidate is kept only if no existing filter of that kind carries the same value, and
 * the survivors are added through the filter service. Both groups are committed together by the
 * single SaveChanges at the end.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.Tickets
{
  public class StatusFiltersCreationService : ICustomFilteringInitializer
  {
    private readonly ICustomFilteringContext _context;
    private readonly IFilterService _filterService;
    private readonly ILogger _logger;
    private readonly IUnitOfWork _unitOfWork;

    public StatusFiltersCreationService(ICustomFilteringContext context,
      IFilterService filterService,
      IUnitOfWork unitOfWork,
      ILoggerFactory loggerFactory)
    {
      _context = context;
      _filterService = filterService;
      _unitOfWork = unitOfWork;
      _logger = loggerFactory.Get();
    }

    public void Initialize()
    {
      // The Where check rescans the context's approval decision filters for every candidate.
      // ToList evaluates all of this before any AddFilter call.
      var ticketApprovalStatusFilters = ((ApprovalResultTypeFilter[]) Enum.GetValues(typeof(ApprovalResultTypeFilter)))
        .Select(x => new TicketApprovalDecisionFilter(x))
        .Where(sf => !_context.Filters.OfType<TicketApprovalDecisionFilter>().Select(f => f.ApprovalResultType)
          .Contains(sf.ApprovalResultType))
        .ToList();

      _logger.Info($"New ticket approvalResult filters: {ticketApprovalStatusFilters.Count}");

      foreach (var ticketApprovalStatusFilter in ticketApprovalStatusFilters)
        _filterService.AddFilter(ticketApprovalStatusFilter);

      // ReSharper disable once SuggestVarOrType_Elsewhere
      var ticketStatusFilters = ((TicketStatus[]) Enum.GetValues(typeof(TicketStatus)))
        .Select(x => new TicketStatusFilter(x)).Where(sf =>
          !_context.Filters.OfType<TicketStatusFilter>().Select(f => f.TicketStatus).Contains(sf.TicketStatus))
        .ToList();

      _logger.Info($"New ticket status filters: {ticketStatusFilters.Count}");

      foreach (var ticketStatusFilter in ticketStatusFilters)
        _filterService.AddFilter(ticketStatusFilter);

      // SaveChanges is reached only after both loops. If an AddFilter call throws, filters added
      // earlier in this method are not saved by it.
      _unitOfWork.SaveChanges();
    }
  }
}
