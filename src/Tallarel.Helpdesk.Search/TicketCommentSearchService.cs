/*
 * Searches ticket comments for the current helpdesk user, starting from either a single query
 * string or a structured search model. Both paths turn a TicketCommentSearchSpecification into a
 * list of filters and then append visibility filters based on the user's role. The repository then
 * counts all matches and returns one page ordered newest first. An empty filter list
 * short-circuits to an empty result without running any query.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.Search;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.Search.Filters.TicketEvents;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters;
using Tallarel.Helpdesk.Tickets.Filters.TicketFilters;
using Tallarel.Helpdesk.TicketVisibilityConditions;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Search
{
    public class TicketCommentSearchService : ITicketCommentSearchService
    {
        private readonly IOriginContext _originContext;
        private readonly ITicketCommentAddedEventRepository _ticketCommentAddedEventRepository;
        private readonly ITicketContext _ticketContext;
        private readonly ITicketRepository _ticketRepository;
        private readonly ITicketVisibilityLimitationFilterBuilder _ticketVisibilityLimitationFilterBuilder;

        public TicketCommentSearchService(ITicketContext ticketContext,
            ITicketCommentAddedEventRepository ticketCommentAddedEventRepository,
            IOriginContext originContext,
            ITicketVisibilityLimitationFilterBuilder ticketVisibilityLimitationFilterBuilder,
            ITicketRepository ticketRepository)
        {
            _ticketContext = ticketContext;
            _ticketCommentAddedEventRepository = ticketCommentAddedEventRepository;
            _originContext = originContext;
            _ticketRepository = ticketRepository;
            _ticketVisibilityLimitationFilterBuilder = ticketVisibilityLimitationFilterBuilder;
        }

        public ISearchResult<TicketCommentAddedEvent> AdvancedSearchForTicketComments(TicketCommentSearchModel filters,
            int offset, int limit)
        {
            var specification = new TicketCommentSearchSpecification(filters, _ticketContext);
            // ToList turns the lazily yielded filters into a mutable list, which
            // AddUserTicketVisibilityLimitations needs because it appends to it.
            var enumerableFilters = specification.AsEnumerableFilters().ToList();
            // The limitations are added after the specification's filters are built, so the
            // TicketCommentFilter loop at the end of that method sees the comment filter produced
            // here.
            AddUserTicketVisibilityLimitations(enumerableFilters);

            return PrepareSearchResult(enumerableFilters, offset, limit);
        }

        public ISearchResult<TicketCommentAddedEvent> SearchForTicketComments(string query, int offset, int limit)
        {
            var specification = new TicketCommentSearchSpecification(query, _ticketContext);
            var enumerableFilters = specification.AsEnumerableFilters().ToList();
            AddUserTicketVisibilityLimitations(enumerableFilters);

            return PrepareSearchResult(enumerableFilters, offset, limit);
        }

        private void AddUserTicketVisibilityLimitations(IList<IFilter<TicketCommentAddedEvent>> filters)
        {
            // The role decides the extra filters: end users get two, agents get one built by the
            // visibility builder, and admins or any other role get none.
            switch (_originContext.CurrentUser().UserRoleHd)
            {
                case UserRoleHd.EndUser:
                    filters.Add(new TicketCommentAddedEventByTicketFilter(new VisibleForEndUserTicketsFilter(_originContext.CurrentUser())));
                    // false is the same value the specification passes to StatusFilter when the
                    // requested status is not Public.
                    filters.Add(new Filters.TicketEvents.StatusFilter(false));
                    break;
                case UserRoleHd.Agent:
                    // The agent's limitation filter is built on each call from the current user,
                    // then wrapped with the ticket repository in a comment-level filter.
                    var ticketVisibilityLimitationFilter = _ticketVisibilityLimitationFilterBuilder.BuildFilter(_originContext.CurrentUser());
                    filters.Add(new TicketCommentVisibilityLimitationFilter(_originContext.CurrentUser(), ticketVisibilityLimitationFilter, _ticketRepository));
                    break;
                case UserRoleHd.Admin:
                default:
                    break;
            }

            if (filters.OfType<TicketCommentFilter>().Any())
            {
                // Comment-text filters include internal comments for every role except end users.
                // The specification yields at most one TicketCommentFilter per search.
                foreach (var commentFilter in filters.OfType<TicketCommentFilter>())
                {
                    commentFilter.IncludeInternalComments = _originContext.CurrentUser().UserRoleHd != UserRoleHd.EndUser;
                }
            }
        }

        private ISearchResult<TicketCommentAddedEvent> PrepareSearchResult(IList<IFilter<TicketCommentAddedEvent>> filters,
            int offset, int limit)
        {
            // An admin search with no criteria arrives here with no filters and gets Total 0
            // rather than every comment. End users and agents always carry at least one visibility
            // filter.
            if (!filters.Any())
            {
                return new SearchResult<TicketCommentAddedEvent>()
                {
                    From = offset,
                    Limit = limit,
                    Total = 0,
                    Items = Enumerable.Empty<TicketCommentAddedEvent>()
                };
            }

            // Each filter supplies its Filter member to the repository query.
            var ticketCommentEvents = _ticketCommentAddedEventRepository
                    .Get(filters.Select(f => f.Filter))
                    .AsQueryable();

            // The count is taken before paging, so Total is the full match count.
            var totalCount = ticketCommentEvents.Count();

            var pagedComments = new List<TicketCommentAddedEvent>();

            // Zero matches skip the paged query and leave Items as an empty list.
            if (totalCount > 0)
            {
                // Ticket and User are eager-loaded. Ordering by CreationDate descending before
                // Skip/Take means offset 0 and limit 25 give the 25 newest matching comments.
                pagedComments = ticketCommentEvents
                    .Include(t => t.Ticket)
                    .Include(t => t.User)
                    .OrderByDescending(t => t.CreationDate)
                    .Skip(offset)
                    .Take(limit).ToList();
            }

            return new SearchResult<TicketCommentAddedEvent>
            {
                From = offset,
                Limit = limit,
                Total = totalCount,
                Items = pagedComments
            };
        }
    }
}
