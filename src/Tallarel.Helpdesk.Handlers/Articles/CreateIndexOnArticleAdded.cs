/*
 * Keeps the search index in step with newly added articles: the handler reloads the stored article
 * by the event's id, wraps it in a search model and indexes it. A not-found exception from the
 * repository is logged at info level, and nothing is indexed.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.KnowledgeBase;
using Tallarel.Helpdesk.KnowledgeBase.DomainEvents;
using Tallarel.Helpdesk.Search;
using Tallarel.Helpdesk.Search.Models;

namespace Tallarel.Helpdesk.Handlers.Articles
{
    public class CreateIndexOnArticleAdded : IHandle<ArticleAdded>
    {
        private readonly ILogger _logger;
        private readonly IArticleRepository _repository;
        private readonly ISearchContext _searchContext;

        public CreateIndexOnArticleAdded(
            ILoggerFactory loggerFactory,
            IArticleRepository repository,
            ISearchContext searchContext)
        {
            _logger = loggerFactory.Get();
            _repository = repository;
            _searchContext = searchContext;
        }

        public void Handle(ArticleAdded domainEvent)
        {
            try
            {
                var article = _repository.Get(domainEvent.Id);
                _searchContext.Index(new Article(article));
            }
            catch (NotFoundException<DomainModel.Articles.Article> e)
            {
                // Only the not-found case is caught; any other exception, from the repository or
                // the index, propagates to the caller.
                _logger.Info(e, e.Msg);
            }
        }
    }
}
