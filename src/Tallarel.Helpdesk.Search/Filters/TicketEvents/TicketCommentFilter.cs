/*
 * Matches comment-added events against search text by building a subquery of matching comment ids
 * over the ticket context, then testing each event's Id against it. Comments on deleted tickets
 * are excluded.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.Search.Filters.TicketEvents
{
    using Tickets;

    public class TicketCommentFilter : IFilter<TicketCommentAddedEvent>
    {
        private readonly string _comment;
        private readonly ITicketContext _ticketContext;

        public TicketCommentFilter(string comment, ITicketContext ticketContext)
        {
            _ticketContext = ticketContext;
            _comment = comment;
        }

        public bool IncludeInternalComments { get; set; }

        public Expression<Func<TicketCommentAddedEvent, bool>> Filter
        {
            get
            {
                // Each token gets its own expression, and the Aggregate below chains them with
                // Where, so a comment must match every token.
                var filters = SearchExpressionFactoryHelper.GetTokens(_comment)
                    .Select(TicketCommentFilterExpressionFactory.GetCommentExpression).ToList();
                IQueryable<TicketCommentAddedEvent> ticketEvents = _ticketContext.TicketEvents.OfType<TicketCommentAddedEvent>().AsQueryable();
                if(IncludeInternalComments == false)
                {
                    // IncludeInternalComments defaults to false, so by default internal comments
                    // are dropped, along with comments whose flag is unset.
                    ticketEvents = ticketEvents.Where(e => e.IsInternal.HasValue && !e.IsInternal.Value);
                }

                // With no tokens the aggregate returns the seed unchanged, so every comment that
                // passed the internal check qualifies.
                IQueryable<TicketCommentAddedEvent> filteredTicketEvents = filters.Aggregate(
                    ticketEvents,
                   (current, filter) => current.Where(filter));

                var ticketEventsWithCommentsIds = filteredTicketEvents.Select(t=>t.Id).Distinct();

                // The id subquery stays an IQueryable, so it is translated into the outer query
                // rather than being loaded into memory.
                return t => ticketEventsWithCommentsIds.Any(id=>id==t.Id) && !t.Ticket.Deleted;
            }
        }
    }
}
