/*
 * Notifies about a new comment on a ticket. It stores the author, the comment text as it was at
 * creation, and whether the comment is internal.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Tickets
{
    public class TicketCommentAddedNotification : TicketNotification
    {
        /// <summary>
        /// The base receives no origin user or automation run; the comment's author is kept
        /// separately in CommentAuthor instead.
        /// </summary>
        public TicketCommentAddedNotification(NotificationType type, User recipient, Ticket ticket, User commentAuthor,
            string commentContent, bool isInternal) : base(type, ImportanceType.Information, recipient, ticket)
        {
            CommentAuthor = commentAuthor;
            CommentContent = commentContent;
            IsInternal = isInternal;
        }

        protected TicketCommentAddedNotification()
        {
        }

        public virtual User CommentAuthor { get; private set; }

        public string CommentContent { get; private set; }

        public bool IsInternal { get; private set; }
    }
}
