/*
 * Metric event origin that refers to the created ticket by its string ID.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins
{
    public class TicketCreatedOrigin : TicketMetricEventOrigin
    {
        [Required]
        public string TicketId { get; set; }
    }
}
