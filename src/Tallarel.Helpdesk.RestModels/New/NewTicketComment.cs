/*
 * Single-ticket comment shapes, also produced by AsSingleComments in NewComment.cs. The agent
 * class derives from the end-user class, so it adds articles and an internal flag on top of
 * content, attachments and images.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.New
{
    public abstract class NewTicketComment
    {
        public string Id { get; set; }
    }

    public class NewTicketCommentByAgent : NewTicketCommentByEndUser
    {
        public IEnumerable<string> Articles { get; set; }
        public bool IsInternal { get; set; }
    }

    public class NewTicketCommentByEndUser : NewTicketComment
    {
        public IEnumerable<string> Attachments { get; set; }
        public IEnumerable<string> Images { get; set; }
        public string Content { get; set; }
    }
}
