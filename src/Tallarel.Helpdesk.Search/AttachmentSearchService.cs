/*
 * Runs a role-limited file search as one paged query. Both public methods turn caller input into
 * an AttachmentSearchSpecification and take its filters as a list. AddUserVisibilityLimitations
 * then appends filters based on the current user from the origin context. PrepareSearchResult
 * passes each filter's condition to the file repository, counts the matches and fetches one page.
 * The role filters have to be added before PrepareSearchResult runs, so that both the total and
 * the page are limited. Apart from the injected services, nothing is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.Search;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Files;
using Tallarel.Helpdesk.Search.Filters.Attachments;
using Tallarel.Helpdesk.TicketVisibilityConditions;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Filters.TicketFilters;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Search
{
    /// <summary>
    /// Attachment search: every role is limited to searchable attachments, and end users and agents
    /// are further limited to attachments on tickets they may see.
    /// </summary>
    public class AttachmentSearchService : IAttachmentSearchService
    {
        private readonly IOriginContext _originContext;
        private readonly IFileRepository _fileRepository;
        private readonly ITicketRepository _ticketRepository;

        /// <summary>
        /// Used only for agents: it turns the current user into a ticket filter, which
        /// AgentAttachmentsVisibilityLimitationFilter combines with the ticket repository.
        /// </summary>
        private readonly ITicketVisibilityLimitationFilterBuilder
            _ticketVisibilityLimitationFilterBuilder;

        public AttachmentSearchService(
            IFileRepository fileRepository,
            IOriginContext originContext,
            ITicketVisibilityLimitationFilterBuilder ticketVisibilityLimitationFilterBuilder,
            ITicketRepository ticketRepository
        )
        {
            _fileRepository = fileRepository;
            _originContext = originContext;
            _ticketVisibilityLimitationFilterBuilder = ticketVisibilityLimitationFilterBuilder;
            _ticketRepository = ticketRepository;
        }

        public ISearchResult<File> AdvancedSearchForAttachments(
            AttachmentSearchModel filters,
            int offset,
            int limit
        )
        {
            var specification = new AttachmentSearchSpecification(filters);
            var filterList = specification.AsEnumerableFilters().ToList();

            AddUserVisibilityLimitations(filterList);

            return PrepareSearchResult(filterList, offset, limit);
        }

        /// <summary>
        /// Differs from AdvancedSearchForAttachments only in building the specification from free
        /// text instead of a structured model.
        /// </summary>
        public ISearchResult<File> SearchForAttachments(string query, int offset, int limit)
        {
            var specification = new AttachmentSearchSpecification(query);
            var filterList = specification.AsEnumerableFilters().ToList();

            AddUserVisibilityLimitations(filterList);

            return PrepareSearchResult(filterList, offset, limit);
        }

        private void AddUserVisibilityLimitations(IList<IFilter<File>> filters)
        {
            // only searchable attachments are visible for user, irrespective of role
            filters.Add(new SearchableAttachmentsFilter(_originContext.CurrentUser()));

            // The searchable filter is added before this switch, so for every role that gets past
            // it the list holds at least one filter.
            switch (_originContext.CurrentUser().UserRoleHd)
            {
                case UserRoleHd.EndUser:
                    // End users are limited by a ticket filter built from the user directly, while
                    // agents use the visibility builder below.
                    var visibleTickets = new VisibleForEndUserTicketsFilter(_originContext.CurrentUser());
                    
                    filters.Add(
                        new UserAttachmentsVisibilityLimitationFilter(
                            _originContext.CurrentUser(), 
                            visibleTickets,
                            _ticketRepository
                        )
                    );
                    break;

                case UserRoleHd.Agent:

                    var visibleTicketsforAgent = _ticketVisibilityLimitationFilterBuilder
                        .BuildFilter(_originContext.CurrentUser());

                    
                    filters.Add(
                        new AgentAttachmentsVisibilityLimitationFilter(
                            _originContext.CurrentUser(),
                            visibleTicketsforAgent,
                            _ticketRepository
                        )
                    );
                    break;

                // Admins keep only the searchable-attachments filter.
                case UserRoleHd.Admin:
                    // NOTE: no special visibility limitations for this user role
                    break;

                default:
                    // Any role not listed fails the whole search rather than running it without
                    // role limits.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private ISearchResult<File> PrepareSearchResult(
            IList<IFilter<File>> filters,
            int offset,
            int limit
        )
        {
            // Returns an empty page without touching the repository, and still echoes the caller's
            // offset and limit.
            if (filters.Any() == false)
            {
                return new SearchResult<File>
                {
                    From = offset,
                    Limit = limit,
                    Total = 0,
                    Items = Enumerable.Empty<File>(),
                };
            }

            var dataset = _fileRepository.Get(filters.Select(f => f.Filter));
            // Total is counted over all matches before paging, so it can exceed the page size.
            var total = dataset.Count();
            // Stays empty when total is zero, so a search with no matches runs only the count
            // query.
            var result = new List<File>();

            // Include loads each file's ticket, comment event and article attachment in this same
            // query rather than separately afterwards. Entity Framework needs an ordering before
            // Skip, which OrderByDescending on Id supplies. Example: with offset 20, limit 10 and
            // 35 matches, this returns the 21st to 30th files by descending Id, with Total 35.
            // With offset 40 it returns no items, but Total is still 35.
            if (total > 0)
                result = dataset
                    .Include(f => f.Ticket)
                    .Include(f => f.TicketCommentAddedEvent)
                    .Include(f => f.ArticleAttachment)
                    .OrderByDescending(f => f.Id)
                    .Skip(offset)
                    .Take(limit)
                    .ToList();

            // From and Limit repeat the request rather than describing what came back, so a short
            // last page shows up only as fewer Items than Limit.
            return new SearchResult<File>
            {
                From = offset,
                Limit = limit,
                Total = total,
                Items = result,
            };
        }
    }
}
