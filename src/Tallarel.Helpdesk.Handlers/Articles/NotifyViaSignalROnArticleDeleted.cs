/*
 * Turns each ArticleDeleted domain event into two SignalR notifications: one for the article
 * collection and one for the single deleted article. Both carry the event's Origin.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.KnowledgeBase.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Articles;

namespace Tallarel.Helpdesk.Handlers.Articles
{
    public class NotifyViaSignalROnArticleDeleted : IHandle<ArticleDeleted>
    {
        /// <summary>
        /// Set once by the constructor and used by every Handle call on this instance.
        /// </summary>
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnArticleDeleted(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(ArticleDeleted domainEvent)
        {
            // The list-wide event goes out first, then the per-article event, keyed by the deleted
            // article's Id.
            _signalRContext.TrigerEvent(new ArticlesUpdatedEvent(domainEvent.Origin));
            _signalRContext.TrigerEvent(new ArticleUpdatedEvent(domainEvent.Origin, domainEvent.Id));
        }
    }
}
