/*
 * Metric event origin recording a priority change with Required old and new Priority values, the
 * same shape as TicketPriorityChangedEventRest.
 */
using Tallarel.Helpdesk.RestModels.Resources.Priorities;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins
{
    public class TicketPriorityChangedOrigin : TicketMetricEventOrigin
    {
        [Required]
        public Priority NewPriority { get; set; }
        [Required]
        public Priority OldPriority { get; set; }
    }
}
