/*
 * Adds one ticket date filter for each value of the date filter type enum that no existing ticket
 * date filter already has, then saves the unit of work.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.nVision.Web.DomainCore.Logging;

using System;
using System.Linq;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.Tickets
{
    public class DateFiltersCreationService: ICustomFilteringInitializer
    {
        private readonly ICustomFilteringContext _context;
        private readonly IFilterService _filterService;
        private readonly ILogger _logger;
        private readonly IUnitOfWork _unitOfWork;

        public DateFiltersCreationService(ICustomFilteringContext context, IFilterService filterService, IUnitOfWork unitOfWork, ILoggerFactory loggerFactory)
        {
            _context = context;
            _filterService = filterService;
            _unitOfWork = unitOfWork;
            _logger = loggerFactory.Get();
        }

        public void Initialize()
        {
            // Each enum value becomes a candidate filter, and the Where drops candidates whose
            // type already appears among the context's date filters. That lookup runs once per
            // candidate, and ToList finishes the whole check before any filter is added.
            var filtersToAdd = Enum.GetValues(typeof(DateFilterType)).Cast<DateFilterType>().Select(x => new TicketDateFilter(x)).Where(df => 
                !_context.Filters.OfType<TicketDateFilter>().Select(f => f.DateFilterType).Contains(df.DateFilterType)).ToList();

            _logger.Info(string.Format("New ticket date filters: {0}", filtersToAdd.Count));

            foreach (var filter in filtersToAdd)
            {
                _filterService.AddFilter(filter);
            }

            // One save after the loop commits all additions together, and it still runs when
            // nothing was added.
            _unitOfWork.SaveChanges();
        }
    }
}
