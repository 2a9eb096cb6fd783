/*
 * Creates the automation status filters for the active and inactive states, at most two, and skips
 * any state that already has a filter in the context. New filters go to the filter service and are
 * saved with one unit-of-work call.
 */
using Tallarel.Core.Domain;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Automations;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.Automations
{
    public class AutomationStatusCreationService : ICustomFilteringInitializer
    {
        private readonly ICustomFilteringContext _context;
        private readonly IFilterService _filterService;
        private readonly ILogger _logger;
        private readonly IUnitOfWork _unitOfWork;

        public AutomationStatusCreationService(ICustomFilteringContext context, IFilterService filterService, IUnitOfWork unitOfWork, ILoggerFactory loggerFactory)
        {
            _context = context;
            _filterService = filterService;
            _unitOfWork = unitOfWork;
            _logger = loggerFactory.Get();
        }

        public void Initialize()
        {
            // The fixed pair true and false is the full set of states. Example: if only an
            // IsActive true filter exists, one filter for false is built and the log reports 1.
            List<AutomationStatusFilter> requiredActionTypeFilters =
                new[] {true, false}.Select(isActive => new AutomationStatusFilter(isActive))
                    .Where(sf => !_context.Filters.OfType<AutomationStatusFilter>().Select(f => f.IsActive).Contains(sf.IsActive))
                    .ToList();
            _logger.Info($"New automation status filters: {requiredActionTypeFilters.Count}");
            foreach (AutomationStatusFilter asc in requiredActionTypeFilters)
            {  
                _filterService.AddFilter(asc);
            }
            _unitOfWork.SaveChanges();
        }
    }
}
