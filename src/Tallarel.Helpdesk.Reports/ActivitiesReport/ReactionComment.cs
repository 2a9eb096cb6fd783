/*
 * One reaction: the ticket's creation time, plus the time and author of its first public admin or
 * agent comment.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using System;

namespace Tallarel.Helpdesk.Reports.ActivitiesReport
{
    internal class ReactionComment
    {
        public DateTime CommentCreationTime { get; set; }

        public User CommentUser { get; set; }

        public DateTime TicketCreationTime { get; set; }
    }
}
