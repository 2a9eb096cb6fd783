/*
 * Ticket attachment result: the base attachment fields plus the ticket's display id, status and
 * subject. The comment variant derives from it.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Attachments
{
    public class TicketAttachmentSearchResult : AttachmentSearchResult
    {
        [Required]
        public int TicketDisplayId { get; set; }
        [Required]
        public TicketStatus TicketStatus { get; set; }
        [Required]
        public string TicketSubject { get; set; }
    }
}
