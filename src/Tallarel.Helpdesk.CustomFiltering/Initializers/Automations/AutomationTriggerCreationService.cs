/*
 * Adds one AutomationTriggerFilter for each AutomationTrigger enum value that the filtering
 * context does not yet hold. Each new filter goes through the filter service, and a single save
 * through the unit of work follows.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Automations;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.Automations
{
    public class AutomationTriggerCreationService : ICustomFilteringInitializer
    {
        private readonly ICustomFilteringContext _context;
        private readonly IFilterService _filterService;
        private readonly ILogger _logger;
        private readonly IUnitOfWork _unitOfWork;

        public AutomationTriggerCreationService(ICustomFilteringContext context, IFilterService filterService, IUnitOfWork unitOfWork,
            ILoggerFactory loggerFactory)
        {
            _context = context;
            _filterService = filterService;
            _unitOfWork = unitOfWork;
            _logger = loggerFactory.Get();
        }

        public void Initialize()
        {
            // A candidate is kept only when no AutomationTriggerFilter already in the context has
            // the same Trigger, so a rerun adds only the missing triggers. ToList fixes the
            // selection before any AddFilter call runs.
            var filtersToAdd = Enum.GetValues(typeof(AutomationTrigger))
                .Cast<AutomationTrigger>()
                .Select(x => new AutomationTriggerFilter(x))
                .Where(df => !_context.Filters.OfType<AutomationTriggerFilter>().Select(f => f.Trigger).Contains(df.Trigger))
                .ToList();

            _logger.Info($"New automation trigger filters: {filtersToAdd.Count}");

            foreach (var filter in filtersToAdd)
            {
                _filterService.AddFilter(filter);
            }

            // Runs once after the loop, even when no filters were added.
            _unitOfWork.SaveChanges();
        }
    }
}
