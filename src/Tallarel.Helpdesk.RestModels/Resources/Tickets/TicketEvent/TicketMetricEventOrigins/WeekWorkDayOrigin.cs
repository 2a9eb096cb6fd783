/*
 * Metric event origin that adds the WeekDayWorkHours entry involved, marked Required, to the
 * inherited origin type and Id.
 */
using Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins
{
    public class WeekWorkDayOrigin : TicketMetricEventOrigin
    {
        [Required]
        public WeekDayWorkHours WeekDayWorkHours { get; set; }
    }
}
