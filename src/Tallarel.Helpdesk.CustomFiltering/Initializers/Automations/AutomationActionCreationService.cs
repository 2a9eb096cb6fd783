/*
 * Ensures an automation action filter exists for each TicketActionType value. Initialize turns
 * every enum value into a candidate filter and keeps only candidates whose action type no filter
 * in the context uses. It registers those with the filter service and commits them with a single
 * SaveChanges call after the loop.
 */
using Tallarel.Core.Domain;
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Automations;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.Automations
{
    public class AutomationActionCreationService : ICustomFilteringInitializer
    {
        private readonly ICustomFilteringContext _context;
        private readonly IFilterService _filterService;
        private readonly ILogger _logger;
        private readonly IUnitOfWork _unitOfWork;

        public AutomationActionCreationService(ICustomFilteringContext context, IFilterService filterService, IUnitOfWork unitOfWork, ILoggerFactory loggerFactory)
        {
            _context = context;
            _filterService = filterService;
            _unitOfWork = unitOfWork;
            _logger = loggerFactory.Get();
        }

        public void Initialize()
        {
            // The context's action filters are scanned again for each candidate. When every action
            // type already has a filter, the list is empty, the log reports 0 and SaveChanges
            // still runs.
            List<AutomationActionFilter> requiredActionTypeFilters =
                ((IEnumerable<TicketActionType>)Enum.GetValues(typeof(TicketActionType)))
                .Select(x => new AutomationActionFilter(x))
                .Where(df => !_context.Filters.OfType<AutomationActionFilter>().Select(f => f.ActionType).Contains(df.ActionType))
                .ToList();
            _logger.Info($"New automation action filters: {requiredActionTypeFilters.Count}");
            foreach (AutomationActionFilter asc in requiredActionTypeFilters)
            {  
                _filterService.AddFilter(asc);
            }
            _unitOfWork.SaveChanges();
        }
    }
}
