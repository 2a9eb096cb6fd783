/*
 * Holds the REST model of a link between two tickets: its id, creation date, note, creating user
 * and link type, plus a display id, subject and deleted flag for each end.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets
{
    public class TicketLink
    {
        [Required]
        public DateTime CreationDate { get; set; }

        [Required]
        public string Id { get; set; }

        [Required]
        public string Note { get; set; }

        [Required]
        public int SourceTicketDisplayId { get; set; }

        [Required]
        public string SourceTicketSubject { get; set; }

        [Required]
        public bool SourceTicketDeleted { get; set; }

        [Required]
        public int TargetTicketDisplayId { get; set; }

        [Required]
        public string TargetTicketSubject { get; set; }

        [Required]
        public bool TargetTicketDeleted { get; set; }

        /// <summary>
        /// Unlike TicketLinkChangedEventRest, this model has no LinkType member, only
        /// TicketLinkType.
        /// </summary>
        [Required]
        public TicketLinkType TicketLinkType { get; set; }

        [Required]
        public User User { get; set; }
    }
}
