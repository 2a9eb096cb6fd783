/*
 * Brings ticket event initiator filters in line with the distinct, non-deleted users attached to
 * ticket events. Initialize creates a filter for each such user that has none. It keeps exactly
 * one filter with a null Initiator, and removes filters whose initiator is deleted, merged, or no
 * longer among those users. New filters go through the filter service, while removals go directly
 * through the context's Filters set. One SaveChanges at the end commits both.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.nVision.Web.DomainCore.CoreModels;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.TicketEvents
{
    public class InitiatorFilterCreationService : ICustomFilteringInitializer
    {
        private readonly ICustomFilteringContext _context;
        private readonly IFilterService _filterService;
        private readonly ILogger _logger;
        private readonly IUnitOfWork _unitOfWork;
        private readonly ITicketContext _ticketContext;

        public InitiatorFilterCreationService(ICustomFilteringContext context, IFilterService filterService, IUnitOfWork unitOfWork, ILoggerFactory loggerFactory, ITicketContext ticketContext)
        {
            _context = context;
            _filterService = filterService;
            _unitOfWork = unitOfWork;
            _ticketContext = ticketContext;
            _logger = loggerFactory.Get();
        }

        public void Initialize()
        {
            var queryFilter = _context.Filters.OfType<TicketEventInitiatorFilter>();
            // This is a deferred query. It is used both to find users that still need a filter and
            // to find filters whose user is no longer present.
            var userQuery = _ticketContext.TicketEvents.Select(x => x.User).Where(x => !x.Deleted).Distinct();

            // The first ToList loads the users before any filter is constructed, so the
            // constructor runs in memory and not inside the query.
            var list = userQuery.Where(x => !queryFilter.Any(f => f.Initiator.Id == x.Id))
                                .ToList()
                                .Select(x => new TicketEventInitiatorFilter(x))
                                .ToList();

            // Filters with a null Initiator are handled only here, because each removal list below
            // requires a non-null Initiator.
            var existingEmptyFilters = queryFilter.Where(x => x.Initiator == null).ToList();

            var deletedList = queryFilter.Where(x => x.Initiator != null && x.Initiator.Deleted).ToList();
            
            var mergedList = queryFilter.Where(x => x.Initiator != null && x.Initiator.Merged).ToList();
            
            // A filter can land in several lists. A deleted user's filter is in both deletedList
            // and deletedUsersList, because userQuery excludes deleted users, so it is removed and
            // counted in the log once per list.
            var deletedUsersList = queryFilter
                .Where(x => x.Initiator != null)
                .Where(x => !userQuery.Any(u => u.Id == x.Initiator.Id))
                .ToList();

            // With three null-initiator filters, index 0 is kept and indexes 1 and 2 join
            // deletedList. With none, one null-initiator filter is created below.
            if (existingEmptyFilters.Count > 1)
            {
                for (int i = 1; i < existingEmptyFilters.Count; i++)
                    deletedList.Add(existingEmptyFilters[i]);
            }

            else if (existingEmptyFilters.Count == 0)
            {
                list.Add(new TicketEventInitiatorFilter());
            }

            _logger.Info($"New ticket event initiator filters: {list.Count}");

            foreach (var filter in list)
            {
                _filterService.AddFilter(filter);
            }

            if (deletedList.Count > 0 || mergedList.Count > 0 || deletedUsersList.Count > 0)
            {
                _logger.Info($"Ticket event initiator filters to delete: {deletedList.Count + mergedList.Count + deletedUsersList.Count}");

                foreach (var filter in deletedList)
                {
                    _context.Filters.Remove(filter);
                }
                
                foreach (var filter in mergedList)
                {
                    _context.Filters.Remove(filter);
                }
                
                foreach (var filter in deletedUsersList)
                {
                    _context.Filters.Remove(filter);
                }
            }
            
            // Commits additions and removals together. It runs even when nothing changed.
            _unitOfWork.SaveChanges();
        }
    }
}
