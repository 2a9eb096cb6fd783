/*
 * Holds the REST shape of a description change, with the required new and old description text
 * next to the inherited event fields.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public class TicketDescriptionChangedEventRest : TicketEventRest
    {
        public TicketDescriptionChangedEventRest() : base(TicketEventType.TicketDescriptionChanged) { }

        [Required]
        public string NewDescription { get; set; }

        [Required]
        public string OldDescription { get; set; }
    }
}
