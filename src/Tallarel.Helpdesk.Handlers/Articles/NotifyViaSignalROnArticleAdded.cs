/*
 * Turns each ArticleAdded domain event into one list-wide ArticlesUpdatedEvent sent through the
 * SignalR context. No per-article event is raised here, because an added article has only the
 * collection notification built for it.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.KnowledgeBase.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Articles;

namespace Tallarel.Helpdesk.Handlers.Articles
{
    public class NotifyViaSignalROnArticleAdded : IHandle<ArticleAdded>
    {
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnArticleAdded(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(ArticleAdded domainEvent)
        {
            // Only Origin is read from the domain event and passed on unchanged.
            _signalRContext.TrigerEvent(new ArticlesUpdatedEvent(domainEvent.Origin));
        }
    }
}
