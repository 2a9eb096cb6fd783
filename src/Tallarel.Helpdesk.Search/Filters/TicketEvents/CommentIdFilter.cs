/*
 * Supplies a predicate that matches the comment-added event whose Id equals the Guid passed to the
 * constructor.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.Search.Filters.TicketEvents
{
    public class CommentIdFilter : IFilter<TicketCommentAddedEvent>
    {
        private readonly Guid _commentId;

        public CommentIdFilter(Guid commentId)
        {
            _commentId = commentId;
        }

        public Expression<Func<TicketCommentAddedEvent, bool>> Filter
        {
            // The lambda reads the stored Guid each time the expression is evaluated or
            // translated.
            get { return tca => tca.Id == _commentId; }
        }
    }
}
