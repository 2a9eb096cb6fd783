/*
 * Holds ticket-comment search criteria and turns each criterion that is set into a repository
 * filter. One constructor takes a free-text query; the other takes a search model with id, comment
 * text, creator, date range and status, and neither sets the other's fields. AsEnumerableFilters
 * yields lazily, so filters are built only when the sequence is enumerated.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.Application.Search;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Search.Filters.TicketEvents;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Search
{
    public class TicketCommentSearchSpecification : ISpecification<TicketCommentAddedEvent>
    {
        private readonly ITicketContext _ticketContext;

        public TicketCommentSearchSpecification(string query, ITicketContext ticketContext)
        {
            _ticketContext = ticketContext;
            SearchQuery = query;
        }

        public TicketCommentSearchSpecification(TicketCommentSearchModel filters, ITicketContext ticketContext)
        {
            _ticketContext = ticketContext;
            // An id that is missing or not a valid Guid is dropped, leaving Id null, so no id
            // filter is produced and no error is raised.
            if (!string.IsNullOrEmpty(filters?.Id) && Guid.TryParse(filters.Id, out var id))
            {
                Id = id;
            }

            // With a null model, the null-conditional chain leaves every criterion null, and no
            // filters are yielded.
            Comment = filters?.Comment?.ToPlainText();
            CreatorId = filters?.CreatorId;
            CreatedFrom = filters?.CreatedFrom;
            CreatedTo = filters?.CreatedTo;
            Status = filters?.Status;
        }

        public string Comment { get; set; }
        public DateTime? CreatedFrom { get; set; }
        public DateTime? CreatedTo { get; set; }
        public int? CreatorId { get; set; }
        public Guid? Id { get; set; }
        public string SearchQuery { get; set; }
        public CommentStatus? Status { get; set; }

        public IEnumerable<IFilter<TicketCommentAddedEvent>> AsEnumerableFilters()
        {
            if (Id.HasValue)
            {
                yield return new CommentIdFilter(Id.Value);
            }

            // Markup is stripped before the emptiness check, so a Comment such as "<p></p>"
            // becomes an empty string and adds no text filter.
            if (!string.IsNullOrEmpty(Comment?.ToPlainText()))
            {
                yield return new TicketCommentFilter(Comment?.ToPlainText(), _ticketContext);
            }

            if (CreatorId.HasValue)
            {
                yield return new CreatorIdFilter(CreatorId);
            }

            if (CreatedFrom.HasValue)
            {
                yield return new CreatedFromFilter(CreatedFrom);
            }

            if (CreatedTo.HasValue)
            {
                yield return new CreatedToFilter(CreatedTo);
            }

            if (Status.HasValue)
            {
                // Public maps to true; any other status maps to false.
                yield return new StatusFilter(Status.Value == CommentStatus.Public);
            }

            if (!string.IsNullOrEmpty(SearchQuery?.ToPlainText()))
            {
                yield return new TicketCommentSearchPhraseFilter(SearchQuery?.ToPlainText());
            }
        }
    }
}
