/*
 * Holds the REST shape of a status change: the constructor fixes the event type, and both the new
 * and old TicketStatus values are required.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public class TicketStatusChangedEventRest : TicketEventRest
    {
        public TicketStatusChangedEventRest() : base(TicketEventType.TicketStatusChanged) { }

        [Required]
        public TicketStatus NewStatus { get; set; }

        [Required]
        public TicketStatus OldStatus { get; set; }
    }
}
