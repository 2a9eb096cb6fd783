/*
 * Holds the REST row returned by a ticket search: display id, string id, last update, status and
 * subject are required, while requester, creator and custom fields lack [Required] and may be
 * null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets
{
    public class TicketSearchResult
    {
        [Required]
        public int DisplayId { get; set; }

        [Required]
        public string Id { get; set; }

        [Required]
        public DateTime LastUpdateDate { get; set; }

        public User Requester { get; set; }

        [Required]
        public TicketStatus Status { get; set; }

        [Required]
        public string Subject { get; set; }

        public User CreatorUser { get; set; }

        public TicketCustomFieldsModel CustomFields { get; set; }
    }
}
