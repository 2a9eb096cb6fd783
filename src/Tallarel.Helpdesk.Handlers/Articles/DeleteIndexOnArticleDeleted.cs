/*
 * Removes a deleted article from the search index when the deletion event arrives. The entry is
 * addressed by the Article search-model type and the event's id as a string, with no repository
 * lookup.
 */
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.KnowledgeBase.DomainEvents;
using Tallarel.Helpdesk.Search;

namespace Tallarel.Helpdesk.Handlers.Articles
{
    public class DeleteIndexOnArticleDeleted : IHandle<ArticleDeleted>
    {
        private readonly ISearchContext _searchContext;

        public DeleteIndexOnArticleDeleted(ISearchContext searchContext)
        {
            _searchContext = searchContext;
        }

        public void Handle(ArticleDeleted domainEvent)
        {
            _searchContext.Delete<Article>(domainEvent.Id.ToString());
        }
    }
}
