/*
 * Keeps the search index in step with an article after it changes. On an ArticleUpdated event it
 * reloads the article from the repository by the event's Id, wraps it in the search Article model
 * and indexes it. If the repository throws NotFoundException for the article, the exception is
 * logged at Info level and the handler returns normally without indexing.
 */
using System;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.KnowledgeBase;
using Tallarel.Helpdesk.KnowledgeBase.DomainEvents;
using Tallarel.Helpdesk.Search;
using Tallarel.Helpdesk.Search.Models;

namespace Tallarel.Helpdesk.Handlers.Articles
{
    public class UpdateIndexOnArticleUpdated : IHandle<ArticleUpdated>
    {
        private readonly ILogger _logger;
        private readonly IArticleRepository _repository;
        private readonly ISearchContext _searchContext;

        public UpdateIndexOnArticleUpdated(
            ILoggerFactory loggerFactory,
            IArticleRepository repository,
            ISearchContext searchContext)
        {
            _logger = loggerFactory.Get();
            _repository = repository;
            _searchContext = searchContext;
        }

        public void Handle(ArticleUpdated domainEvent)
        {
            try
            {
                var articleModel = _repository.Get(domainEvent.Id);
                // The index entry is built from the domain model loaded just now, not from event
                // data, so the index matches what the repository holds at handling time.
                _searchContext.Index(new Article(articleModel));
            }
            catch (NotFoundException<DomainModel.Articles.Article> e)
            {
                _logger.Info(e, e.Msg);
            }
        }
    }
}
