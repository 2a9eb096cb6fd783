/*
 * Creates, at startup, a filter for each TicketEventType value that has no stored filter yet. It
 * logs the count, adds the new filters through the filter service and commits the unit of work.
 * Once every value is covered, repeated runs add nothing.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.TicketEvents
{
    /// <summary>
    /// Startup initializer for the ticket event type filters: one per TicketEventType.
    /// </summary>
    public class TicketEventTypeFilterCreationService : ICustomFilteringInitializer
    {
        private readonly ICustomFilteringContext _context;
        private readonly IFilterService _filterService;
        private readonly ILogger _logger;
        private readonly IUnitOfWork _unitOfWork;

        public TicketEventTypeFilterCreationService(ICustomFilteringContext context, IFilterService filterService, IUnitOfWork unitOfWork, ILoggerFactory loggerFactory)
        {
            _context = context;
            _filterService = filterService;
            _unitOfWork = unitOfWork;
            _logger = loggerFactory.Get();
        }

        public void Initialize()
        {
            // Materialized once, so the check below reads a list rather than the context for each
            // enum value.
            var existing = _context.Filters.OfType<TicketEventTheEventFilter>().Select(f => f.EventType).ToList();
            // Enum.GetValues yields every defined value; for example, with filters stored for two
            // of five values, three new filters are created.
            var eventTypeFilters = ((TicketEventType[]) Enum.GetValues(typeof(TicketEventType)))
                .Where(eventType => !existing.Contains(eventType))
                .Select(eventType => new TicketEventTheEventFilter(eventType))
                .ToList();

            _logger.Info($"New ticket event type filters: {eventTypeFilters.Count}");

            foreach (var eventTypeFilter in eventTypeFilters)
                _filterService.AddFilter(eventTypeFilter);

            // Called even when no filter was added.
            _unitOfWork.SaveChanges();
        }
	}
}
