/*
 * Removes a deleted ticket and its comments from the search index. The ticket entry is deleted by
 * id first. Comment entries whose TicketId field matches that id are then found by search and
 * deleted one by one.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Search;
using Tallarel.Helpdesk.Search.Models;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.Tickets.Filters;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    public class DeleteIndexOnTicketRemoved : IHandle<TicketRemoved>
    {
        private readonly ISearchContext _searchContext;

        public DeleteIndexOnTicketRemoved(ISearchContext searchContext)
        {
            _searchContext = searchContext;
        }

        public void Handle(TicketRemoved domainEvent)
        {
            _searchContext.Delete<Ticket>(domainEvent.Id.ToString());
            // The id is wrapped in double quotes, so id 42 becomes the query "42". The search is
            // limited to the TicketId field, and paging from 0 with int.MaxValue asks for every
            // hit at once.
            var query = string.Format("\"{0}\"", domainEvent.Id);
            var comments = _searchContext.Search(
                new SearchQuery<TicketComment>(query, false)
                {
                    Fields = new Expression<Func<TicketComment, object>>[] { comment => comment.TicketId }
                },
                0, int.MaxValue);

            foreach (TicketComment comment in comments)
            {
                _searchContext.Delete<TicketComment>(comment.Id.ToString());
            }
        }
    }
}
