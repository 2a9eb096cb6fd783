/*
 * Runs ticket searches for the current user. Both entry points build a TicketSearchSpecification
 * from either a search model or a free-text query, together with the Inventory license flag. The
 * specification becomes a list of filters, role-based visibility filters are appended, and
 * PrepareSearchResult counts the matches and loads one page ordered by last update. The current
 * user is read from the origin context on every call.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Core.Domain.Interface.Settings;
using Tallarel.HelpDesk.Domain;
using Tallarel.Helpdesk.Application.Search;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Search.Filters.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Filters.TicketFilters;
using Tallarel.Helpdesk.TicketVisibilityConditions;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.Core.Domain.Model.Users.Helpdesk;

namespace Tallarel.Helpdesk.Search
{
    public class TicketSearchService : ITicketSearchService
    {
        private readonly IOriginContext _originContext;
        private readonly ITicketContext _ticketContext;
        private readonly ITicketRepository _ticketRepository;
        private readonly ITicketVisibilityLimitationFilterBuilder _ticketVisibilityLimitationFilterBuilder;
        private readonly IUserService _userService;
        private readonly INVisionLicenseService _nVisionLicenseService;

        public TicketSearchService(IOriginContext originContext, ITicketContext ticketContext, ITicketRepository ticketRepository, IUserService userService, ITicketVisibilityLimitationFilterBuilder ticketVisibilityLimitationFilterBuilder, INVisionLicenseService nVisionLicenseService)
        {
            _ticketRepository = ticketRepository;
            _ticketContext = ticketContext;
            _originContext = originContext;
            _userService = userService;
            _ticketVisibilityLimitationFilterBuilder = ticketVisibilityLimitationFilterBuilder;
            _nVisionLicenseService = nVisionLicenseService;
        }

        public ISearchResult<Ticket> AdvancedSearchForTickets(TicketSearchModel filters, int offset, int limit)
        {
            // The specification uses the Inventory flag when it builds the fixed-asset and
            // search-phrase filters.
            var searchSpecification = new TicketSearchSpecification(filters, _nVisionLicenseService.Get().Modules.HasFlag(NVisionModules.Inventory), _ticketContext);
            // ToList materialises the lazy filter sequence so that visibility filters can be added
            // to the same list.
            var filtersEnumerable = searchSpecification.AsEnumerableFilters().ToList();

            AddUserTicketVisibilityLimitations(filtersEnumerable);

            return PrepareSearchResult(filtersEnumerable, offset, limit);
        }

        public ISearchResult<Ticket> SearchForTickets(string query, int offset, int limit)
        {
            var searchSpecification = new TicketSearchSpecification(query, _nVisionLicenseService.Get().Modules.HasFlag(NVisionModules.Inventory), _ticketContext);
            var filtersEnumerable = searchSpecification.AsEnumerableFilters().ToList();
            
            AddUserTicketVisibilityLimitations(filtersEnumerable);

            return PrepareSearchResult(filtersEnumerable, offset, limit);
        }

        private void AddUserTicketVisibilityLimitations(IList<IFilter<Ticket>> filters)
        {
            // End users get a filter for their own visible tickets, and agents get one built from
            // their full user record. Admins and any other role get no extra filter.
            switch (_originContext.CurrentUser().UserRoleHd)
            {
                case UserRoleHd.EndUser:
                    filters.Add(new VisibleForEndUserTicketsFilter(_originContext.CurrentUser()));
                    break;
                case UserRoleHd.Agent:
                    filters.Add(_ticketVisibilityLimitationFilterBuilder.BuildFilter(_userService.Get(_originContext.CurrentUser().Id)));
                    break;
                case UserRoleHd.Admin:
                default:
                    break;
            }

            // Runs after the role switch. Comment filters include internal comments for everyone
            // except end users.
            if (filters.Any(f => f is TicketCommentFilter))
            {
                foreach (var filter in filters.Where(f => f is TicketCommentFilter))
                {
                    ((TicketCommentFilter)filter).IncludeInternalComments = _originContext.CurrentUser().UserRoleHd != UserRoleHd.EndUser;
                }
            }
        }

        private ISearchResult<Ticket> PrepareSearchResult(IList<IFilter<Ticket>> filters, int offset, int limit)
        {
            // End users and agents always have a visibility filter at this point. So an empty list
            // only occurs for other roles with no criteria, and it yields zero results rather than
            // every ticket.
            if (!filters.Any())
            {
                return new SearchResult<Ticket>()
                {
                    From = offset,
                    Limit = limit,
                    Total = 0,
                    Items = Enumerable.Empty<Ticket>()
                };
            }

            // All filter expressions go to the repository together. The count is taken before
            // paging, so Total is the full number of matches.
            var queryable = _ticketRepository.Get(filters.Select(f => f.Filter));
            var searchTotal = queryable.Count();
            var tickets = new List<Ticket>();

            // When nothing matches, the page query is skipped and Items stays an empty list.
            if (searchTotal > 0)
            {
                // Assignee, creator and requester are loaded eagerly, including the latter two's
                // ongoing absences. Results are sorted by most recent update before paging, so
                // offset 20 with limit 10 returns matches 21 to 30 in that order.
                tickets = queryable
                    .Include(t => t.Assignee)
                    .Include(t => t.CreatorUser)
                        .Include(t => t.CreatorUser.OngoingAbsence)
                    .Include(t => t.Requester)
                        .Include(t => t.Requester.OngoingAbsence)
                    .OrderByDescending(t => t.LastUpdateDate)
                    .Skip(offset)
                    .Take(limit)
                    .ToList();
            }

            return new SearchResult<Ticket>()
            {
                From = offset,
                Limit = limit,
                Total = searchTotal,
                Items = tickets
            };
        }
    }
}
