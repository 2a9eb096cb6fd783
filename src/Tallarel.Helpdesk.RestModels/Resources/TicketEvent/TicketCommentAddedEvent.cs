/*
 * Comment event carrying the content, attached files, referenced simple articles and an internal
 * flag; both lists are null unless assigned.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.RestModels.Resources.Files;

namespace Tallarel.Helpdesk.RestModels.Resources.TicketEvent
{
    public class TicketCommentAddedEvent : TicketEvent
    {
        public string Content { get; set; }
        public List< File> Attachments { get; set; }
        public List<ArticleSimple> Articles { get; set; }
        public bool IsInternal { get; set; }
    }
}
