/*
 * Signals a change to one article, recording the origin snapshot and the article id.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Articles
{
    public class ArticleUpdatedEvent : ASignalREvent
    {
        public readonly Guid ArticleId;

        public ArticleUpdatedEvent(OriginSnapshot origin, Guid articleId)
        {
            Origin = origin;
            ArticleId = articleId;
        }

        public override EventType EventType => EventType.ArticleUpdated;
        /// <summary>
        /// Joins the enum name and the Guid text, e.g. "ArticleUpdated" followed by the hyphenated
        /// id, so each article gets its own group.
        /// </summary>
        public override string SubscriptionGroupName => EventType + ArticleId.ToString();
    }
}
