/*
 * Non-abstract base for metric event origins. Every subclass inherits the origin type and a string
 * Id, both marked Required, and this base can also be created directly.
 */
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins
{
    public class TicketMetricEventOrigin
    {
        [Required]
        public TicketMetricEventOriginType EventOriginType { get; set; }

        [Required]
        public string Id { get; set; }
    }
}
