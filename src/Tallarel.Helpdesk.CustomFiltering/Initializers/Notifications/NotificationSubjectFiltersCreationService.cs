/*
 * Brings the notification subject filters up to one per NotificationSubjectType value. Initialize
 * reads the subject types of the filters already in the context into a set and builds a
 * NotificationSubjectFilter for each enum value outside it. It registers those with the filter
 * service and then saves through the unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.Notifications
{
    public class NotificationSubjectFiltersCreationService : ICustomFilteringInitializer
    {
        private readonly ICustomFilteringContext _context;
        private readonly IFilterService _filterService;
        private readonly ILogger _logger;
        private readonly IUnitOfWork _unitOfWork;

        public NotificationSubjectFiltersCreationService(ICustomFilteringContext context, IFilterService filterService, IUnitOfWork unitOfWork, ILoggerFactory loggerFactory)
        {
            _context = context;
            _filterService = filterService;
            _unitOfWork = unitOfWork;
            _logger = loggerFactory.Get();
        }

        public void Initialize()
        {
            HashSet<NotificationSubjectType> added = new HashSet<NotificationSubjectType>(_context.Filters.OfType<NotificationSubjectFilter>().Select(f => f.NotificationSubjectType).ToList());
            // Except yields each missing value once, even if the enum lists it twice, so no
            // subject type gets two new filters in one run.
            List<NotificationSubjectFilter> requiredActionTypeFilters =
                ((IEnumerable<NotificationSubjectType>)Enum.GetValues(typeof(NotificationSubjectType))).Except(added)
                .Select(x => new NotificationSubjectFilter(x)).ToList();
            _logger.Info($"New notification subject filters: {requiredActionTypeFilters.Count}");
            foreach (NotificationSubjectFilter asc in requiredActionTypeFilters)
            {  
                _filterService.AddFilter(asc);
            }
            // The single save follows every AddFilter call rather than running once per filter,
            // and it also runs when the list is empty.
            _unitOfWork.SaveChanges();
        }
    }
}
