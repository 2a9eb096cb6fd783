/*
 * Adds a notification importance filter for every ImportanceType value that the filtering context
 * does not already cover. The covered values are gathered into a set first, and the enum values
 * outside that set become new filters. These are handed to the filter service and committed with
 * one SaveChanges call.
 */
using Tallarel.Core.Domain;
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.Notifications
{
    public class NotificationImportanceFiltersCreationService : ICustomFilteringInitializer
    {
        private readonly ICustomFilteringContext _context;
        private readonly IFilterService _filterService;
        private readonly ILogger _logger;
        private readonly IUnitOfWork _unitOfWork;

        public NotificationImportanceFiltersCreationService(ICustomFilteringContext context, IFilterService filterService, IUnitOfWork unitOfWork, ILoggerFactory loggerFactory)
        {
            _context = context;
            _filterService = filterService;
            _unitOfWork = unitOfWork;
            _logger = loggerFactory.Get();
        }

        public void Initialize()
        {
            // Reading the existing importance types once into a set keeps the later comparison
            // from enumerating the context for each value.
            HashSet<ImportanceType> added = new HashSet<ImportanceType>(_context.Filters.OfType<NotificationImportanceFilter>().Select(f => f.ImportanceType).ToList());
            // Example: if ImportanceType had four values and two already had filters, Except
            // leaves the other two and the log reports 2.
            List<NotificationImportanceFilter> requiredActionTypeFilters =
                ((IEnumerable<ImportanceType>)Enum.GetValues(typeof(ImportanceType))).Except(added)
                .Select(x => new NotificationImportanceFilter(x)).ToList();
            _logger.Info($"New notification importance filters: {requiredActionTypeFilters.Count}");
            foreach (NotificationImportanceFilter asc in requiredActionTypeFilters)
            {  
                _filterService.AddFilter(asc);
            }
            _unitOfWork.SaveChanges();
        }
    }
}
