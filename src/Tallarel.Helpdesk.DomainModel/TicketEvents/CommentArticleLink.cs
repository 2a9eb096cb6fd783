/*
 * Links a comment to an article, storing the article's ID, display ID and title alongside the
 * comment ID.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Articles;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class CommentArticleLink
    {
        public Guid CommentId { get; internal set; }

        public Guid ArticleId { get; internal set; }

        public int ArticleDisplayId { get; internal set; }

        public string ArticleTitle { get; internal set; }

        /// <summary>
        /// CommentId is not set here and stays Guid.Empty until code in this assembly assigns it.
        /// </summary>
        public CommentArticleLink(Guid articleId, int articleDisplayId, string articleTitle)
        {
            ArticleId = articleId;
            ArticleDisplayId = articleDisplayId;
            ArticleTitle = articleTitle;
        }

        protected CommentArticleLink()
        {
        }
    }
}
