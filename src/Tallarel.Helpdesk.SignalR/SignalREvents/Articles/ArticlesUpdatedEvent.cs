/*
 * Signals that the article list changed as a whole, carrying only the origin snapshot and no
 * article id.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Articles
{
    public class ArticlesUpdatedEvent : ASignalREvent
    {
        public ArticlesUpdatedEvent(OriginSnapshot origin)
        {
            Origin = origin;
        }

        public override EventType EventType => EventType.ArticlesUpdated;
    }
}
