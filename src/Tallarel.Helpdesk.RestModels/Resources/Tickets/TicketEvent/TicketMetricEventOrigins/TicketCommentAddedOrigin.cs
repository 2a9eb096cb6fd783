/*
 * Metric event origin that refers to the added comment only by its string ID, not by its content.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins
{
    public class TicketCommentAddedOrigin : TicketMetricEventOrigin
    {
        [Required]
        public string TicketCommentAddedId { get; set; }
    }
}
