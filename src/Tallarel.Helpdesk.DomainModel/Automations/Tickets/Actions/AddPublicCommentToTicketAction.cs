/*
 * Defines an automation action that adds a public comment to a ticket, holding a subject, attached
 * files and linked articles. Its Equals works like the internal-comment action's, but only against
 * another public-comment action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Files;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions
{
    public class AddPublicCommentToTicketAction : AutomationAction
    {
        public AddPublicCommentToTicketAction( string subject, ICollection<File> attachments, ICollection<Article> articles)
        {
            // Null becomes an empty string, so Equals never compares against a null subject.
            CommentSubject = subject ?? string.Empty;
            Attachments = attachments;
            Articles = articles;
        }

        protected AddPublicCommentToTicketAction()
        {
        }

        public override TicketActionType Type => TicketActionType.AddTicketPublicComment;

        public override bool Equals( AutomationAction other )
        {
            if (other is AddPublicCommentToTicketAction comment)
            {
                // Subject must match exactly, then each collection must have the same count and no
                // id missing here, regardless of order.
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
