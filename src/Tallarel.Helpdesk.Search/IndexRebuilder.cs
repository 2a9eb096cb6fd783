/*
 * Rebuilds the search index from the repositories: all tickets, then all comment-added ticket
 * events in ascending creation order, then all articles. Each entity is mapped to its search model
 * and indexed with one call per item, and the count of each kind and the total elapsed time are
 * logged. RebuildSearchIndex does not delete anything first; clearing is the separate
 * ClearSearchIndex call, which drops the whole default index.
 */
using System.Diagnostics;
using System.Linq;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.KnowledgeBase;
using Tallarel.Helpdesk.Search.Models;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters;
using Tallarel.Helpdesk.Tickets.Ordering;
using Tallarel.Helpdesk.Tickets.Ordering.TicketEventsOrdering;

namespace Tallarel.Helpdesk.Search
{
    public class IndexRebuilder : IIndexRebuilder
    {
        private readonly ILogger _logger;
        private readonly ITicketRepository _ticketRepository;
        private readonly ITicketEventRepository _ticketEventRepository;
        private readonly IArticleRepository _articleRepository;
        private readonly ISearchContext _searchContext;

        public IndexRebuilder(ILoggerFactory loggerFactory, ITicketRepository ticketRepository, ITicketEventRepository ticketEventRepository, IArticleRepository articleRepository, ISearchContext searchContext)
        {
            _logger = loggerFactory.Get();
            _ticketRepository = ticketRepository;
            _ticketEventRepository = ticketEventRepository;
            _articleRepository = articleRepository;
            _searchContext = searchContext;
        }

        public void RebuildSearchIndex()
        {
            var stopwatch = new Stopwatch();

            stopwatch.Start();
            _logger.Info("Rebuilding search index...");

            // ToList loads everything into memory so that the count can be logged and the
            // repository is enumerated only once.
            var tickets = _ticketRepository.GetAll().ToList();
            _logger.Info($"Tickets to index: {tickets.Count}");

            foreach (var ticket in tickets)
            {
                _searchContext.Index(new Ticket(ticket));
            }

            // Only CommentAdded events are requested, and the cast below depends on that filter.
            // An event of any other type would throw InvalidCastException and stop the rebuild
            // partway through.
            var ticketComments = _ticketEventRepository.Get(new[] { new TicketEventTypeFilter(new[] { TicketEventType.CommentAdded }) }, new CreationDateOrder(asc: true)).ToList();
            _logger.Info($"Comments to index: {ticketComments.Count}");

            foreach (var ticketComment in ticketComments)
            {
                _searchContext.Index(new TicketComment((TicketCommentAddedEvent)ticketComment));
            }

            var articles = _articleRepository.GetAll().ToList();
            _logger.Info($"Articles to index: {articles.Count}");

            foreach (var article in articles)
            {
                _searchContext.Index(new Article(article));
            }

            stopwatch.Stop();
            _logger.Info($"Search index rebuilt in {stopwatch.ElapsedMilliseconds} ms.");
        }

        public void ClearSearchIndex()
        {
            _logger.Info("Clearing search index...");
            // The acknowledged flag is only logged. A false result does not stop the call or raise
            // an error.
            var deleteAcknowledged = _searchContext.DeleteIndex();
            _logger.Info($"Search index delete acknowledged: {deleteAcknowledged}");
        }
    }
}
