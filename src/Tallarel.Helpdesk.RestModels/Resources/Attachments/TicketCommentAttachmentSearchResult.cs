/*
 * Derives from the ticket result, so it carries the ticket fields plus the comment's Guid.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Attachments
{
    public class TicketCommentAttachmentSearchResult : TicketAttachmentSearchResult
    {
        [Required]
        public Guid TicketCommentId { get; set; }
    }
}
