/*
 * Adds a newly posted ticket comment to the search index when a TicketCommentAdded event is
 * handled. The comment is loaded from the ticket event repository by the event's CommentId,
 * wrapped in a TicketComment search model and indexed. If the repository throws NotFoundException
 * for the ticket event, it is logged at Info level and the handler returns normally.
 */
using System;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.Search;
using Tallarel.Helpdesk.Search.Models;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Comment = Tallarel.Helpdesk.DomainModel.TicketEvents.TicketCommentAddedEvent;

namespace Tallarel.Helpdesk.Handlers.Tickets
{
    public class CreateIndexOnTicketCommentAdded : IHandle<TicketCommentAdded>
    {
        private readonly ILogger _logger;
        private readonly ITicketEventRepository _ticketEventRepository;
        private readonly ISearchContext _searchContext;

        public CreateIndexOnTicketCommentAdded(ILoggerFactory loggerFactory, ITicketEventRepository ticketEventRepository,
            ISearchContext searchContext)
        {
            _logger = loggerFactory.Get();
            _ticketEventRepository = ticketEventRepository;
            _searchContext = searchContext;
        }

        public void Handle(TicketCommentAdded domainEvent)
        {
            try
            {
                // The cast assumes the id names a comment-added event; any other ticket event type
                // raises InvalidCastException, which this catch does not handle.
                var comment = (Comment) _ticketEventRepository.Get(domainEvent.CommentId);
                var indexItem = new TicketComment(comment);
                _searchContext.Index(indexItem);
            }
            catch (NotFoundException<DomainModel.TicketEvents.TicketEvent> exception)
            {
                _logger.Info(exception);
            }
        }
    }
}
