/*
 * Ensures each DateFilterType value has a notification date filter. Initialize collects the date
 * types already covered by filters in the context into a set, then takes the enum values not in
 * that set and builds a NotificationDateFilter for each. It passes them to the filter service and
 * saves once through the unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Notifications;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.Notifications
{
    public class NotificationDateFiltersCreationService : ICustomFilteringInitializer
    {
        private readonly ICustomFilteringContext _context;
        private readonly IFilterService _filterService;
        private readonly ILogger _logger;
        private readonly IUnitOfWork _unitOfWork;

        public NotificationDateFiltersCreationService(ICustomFilteringContext context, IFilterService filterService, IUnitOfWork unitOfWork, ILoggerFactory loggerFactory)
        {
            _context = context;
            _filterService = filterService;
            _unitOfWork = unitOfWork;
            _logger = loggerFactory.Get();
        }

        public void Initialize()
        {
            // The existing types are read from the context once, up front, rather than once per
            // candidate.
            HashSet<DateFilterType> added = new HashSet<DateFilterType>(_context.Filters.OfType<NotificationDateFilter>().Select(f => f.DateFilterType).ToList());
            // Except also removes repeated values, so each missing type yields exactly one filter.
            List<NotificationDateFilter> requiredFilters =
                ((IEnumerable<DateFilterType>)Enum.GetValues(typeof(DateFilterType))).Except(added)
                .Select(x => new NotificationDateFilter(x)).ToList();
            _logger.Info($"New notification date filters: {requiredFilters.Count}");
            foreach (NotificationDateFilter asc in requiredFilters)
            {  
                _filterService.AddFilter(asc);
            }
            _unitOfWork.SaveChanges();
        }
    }
}
