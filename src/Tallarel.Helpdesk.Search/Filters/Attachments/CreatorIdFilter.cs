/*
 * Keeps attachments whose owning ticket, comment event or article is tied to the given user id.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Search.Filters.Attachments
{
    /// <summary>
    /// Filter attachments by User's Id.
    /// </summary>
    public class CreatorIdFilter : IFilter<File>
    {
        private readonly int _id;

        public CreatorIdFilter(int userId)
        {
            _id = userId;
        }

        public Expression<Func<File, bool>> Filter
        {
            get
            {
                // Each branch checks its owner for null first, so a file linked to none of them
                // never matches; for article attachments the last updating user is compared, not a
                // creator.
                return file =>
                    (file.Ticket != null && file.Ticket.CreatorUser.Id == _id) ||
                    (file.TicketCommentAddedEvent != null && file.TicketCommentAddedEvent.User.Id == _id) ||
                    (file.ArticleAttachment != null && file.ArticleAttachment.LastUpdateUser.Id == _id);
            }
        }
    }
}
