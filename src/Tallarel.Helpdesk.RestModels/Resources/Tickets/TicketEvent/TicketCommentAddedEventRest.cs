/*
 * REST form of a comment added to a ticket. Its constructor tags it CommentAdded, so ToBaseRest
 * accepts only a matching domain event. It holds the comment text, an internal flag, and lists of
 * linked articles, attachments and images, all marked Required.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestModels.Resources.Articles;
using Tallarel.Helpdesk.RestModels.Resources.Files;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    using ArticleSimple = Tallarel.Helpdesk.RestModels.Resources.Articles.ArticleSimple;

    public class TicketCommentAddedEventRest : TicketEventRest
    {
        public TicketCommentAddedEventRest() : base(TicketEventType.CommentAdded)
        {
        }

        [Required]public List<ArticleSimple> Articles { get; set; }
        [Required]public List<File> Attachments { get; set; }
        [Required]public List<File> Images { get; set; }
        [Required]public string Content { get; set; }
        /// <summary>
        /// Both true and false satisfy Required on a non-nullable bool.
        /// </summary>
        [Required]public bool IsInternal { get; set; }
    }
}
