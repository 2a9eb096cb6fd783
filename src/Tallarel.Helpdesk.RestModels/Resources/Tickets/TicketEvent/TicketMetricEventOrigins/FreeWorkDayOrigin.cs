/*
 * Metric event origin that adds the FreeWorkDay involved, marked Required, to the inherited origin
 * type and Id.
 */
using Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins
{
    public class FreeWorkDayOrigin : TicketMetricEventOrigin
    {
        [Required]
        public FreeWorkDay FreeWorkDay { get; set; }
    }
}
