/*
 * Turns each ArticleUpdated domain event into two SignalR notifications: a per-article one and a
 * list-wide one. Both are built from the Origin of the same event.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.KnowledgeBase.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Articles;

namespace Tallarel.Helpdesk.Handlers.Articles
{
    public class NotifyViaSignalROnArticleUpdated : IHandle<ArticleUpdated>
    {
        /// <summary>
        /// Set once by the constructor and used by every Handle call on this instance.
        /// </summary>
        private readonly ISignalRContext _signalRContext;

        public NotifyViaSignalROnArticleUpdated(ISignalRContext signalRContext)
        {
            _signalRContext = signalRContext;
        }

        public void Handle(ArticleUpdated domainEvent)
        {
            // This order is the reverse of the delete handler: the per-article event keyed by Id
            // is raised before the collection event.
            _signalRContext.TrigerEvent(new ArticleUpdatedEvent(domainEvent.Origin, domainEvent.Id));
            _signalRContext.TrigerEvent(new ArticlesUpdatedEvent(domainEvent.Origin));
        }
    }
}
