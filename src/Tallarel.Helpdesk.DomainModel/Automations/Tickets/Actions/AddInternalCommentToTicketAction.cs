/*
 * Defines an automation action that adds an internal comment to a ticket, carrying a subject,
 * attached files and linked articles. Equals compares two such actions by content rather than by
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Files;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions
{
    public class AddInternalCommentToTicketAction : AutomationAction
    {
        public AddInternalCommentToTicketAction( string subject, ICollection<File> attachments, ICollection<Article> articles )
        {
            // A null subject is stored as an empty string, so a null and an empty subject later
            // compare equal.
            CommentSubject = subject ?? string.Empty;
            Attachments = attachments;
            Articles = articles;
        }

        protected AddInternalCommentToTicketAction()
        {
        }

        public override TicketActionType Type => TicketActionType.AddTicketInternalComment;

        public override bool Equals( AutomationAction other )
        {
            if (other is AddInternalCommentToTicketAction comment)
            {
                // Collections match when their counts agree and every id in the other action also
                // appears here, in any order: ids [1,2] and [2,1] match. Both collections must be
                // non-null.
                return comment.CommentSubject == CommentSubject &&
                       comment.Attachments.Count == Attachments.Count &&
                       !comment.Attachments.Select(x => x.Id).Except(Attachments.Select(x => x.Id)).Any() &&
                       comment.Articles.Count == Articles.Count &&
                       !comment.Articles.Select(x => x.Id).Except(Articles.Select(x => x.Id)).Any();
            }

            return false;
        }
    }
}
