using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.TicketEvents
{
    /// <summary>
    /// Has only a constructor; it creates or removes no filters.
    /// </summary>
    public class TicketEventTypeFilterCreationService : ICustomFilteringInitializer
    {
        private readonly ICustomFilteringContext _context;
        private readonly IFilterService _filterService;
        private readonly ILogger _logger;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Stores the same dependencies as the other initializers, but no member uses them.
        /// </summary>
        public TicketEventTypeFilterCreationService(ICustomFilteringContext context, IFilterService filterService, IUnitOfWork unitOfWork, ILoggerFactory loggerFactory)
        {
            _context = context;
            _filterService = filterService;
            _unitOfWork = unitOfWork;
            _logger = loggerFactory.Get();
        }
	}
}
