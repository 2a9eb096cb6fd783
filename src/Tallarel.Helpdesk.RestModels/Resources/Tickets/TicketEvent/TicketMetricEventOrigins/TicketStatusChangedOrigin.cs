/*
 * Metric event origin holding the old and new status as the domain-model TicketStatus type, both
 * marked Required.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins
{
    public class TicketStatusChangedOrigin : TicketMetricEventOrigin
    {
        [Required]
        public TicketStatus NewStatus { get; set; }
        [Required]
        public TicketStatus OldStatus { get; set; }
    }
}
