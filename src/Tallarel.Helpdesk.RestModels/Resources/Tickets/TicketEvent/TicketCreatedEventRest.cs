/*
 * Holds the REST shape of a ticket-created event, carrying the required subject alongside the
 * shared event fields.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public class TicketCreatedEventRest : TicketEventRest
    {
        public TicketCreatedEventRest() : base(TicketEventType.TicketCreated) { }

        [Required]
        public string Subject { get; set; }
    }
}
