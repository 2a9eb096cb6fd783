/*
 * Holds the REST shape of a change to a link between two tickets. Each end, source and target,
 * carries its display id, subject and deleted flag, all marked required, along with the link's id
 * and type.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public class TicketLinkChangedEventRest : TicketEventRest
    {
        public TicketLinkChangedEventRest() : base(TicketEventType.TicketLinkChanged) { }

        /// <summary>
        /// Two separate type members are carried, LinkType and TicketLinkType, each required.
        /// </summary>
        [Required]
        public LinkType LinkType { get; set; }

        [Required]
        public bool SourceTicketDeleted { get; set; }

        [Required]
        public int SourceTicketDisplayId { get; set; }

        [Required]
        public string SourceTicketSubject { get; set; }

        [Required]
        public bool TargetTicketDeleted { get; set; }

        [Required]
        public int TargetTicketDisplayId { get; set; }

        [Required]
        public string TargetTicketSubject { get; set; }

        /// <summary>
        /// Stored as a string, like TicketLink.Id.
        /// </summary>
        [Required]
        public string TicketLinkId { get; set; }

        [Required]
        public TicketLinkType TicketLinkType { get; set; }
    }
}
