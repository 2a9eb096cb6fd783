/*
 * Holds the state of one metric tracked on a ticket (start, optional end, cancel and overrun
 * dates, overrun time, finished flag, status and the linked event) as settable properties, with no
 * logic of its own.
 */
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    public class TicketMetric
    {
        public System.DateTime? EndDate { get; set; }

        public bool Finished { get; set; }

        public Metric Metric { get; set; }

        public System.DateTime? MetricCancelDate { get; set; }

        public System.TimeSpan? MetricFinishedInterval { get; set; }

        public System.DateTime? MetricOverRunDate { get; set; }

        /// <summary>
        /// Not nullable, unlike the dates around it, so an instance always carries an overrun time,
        /// zero when never set.
        /// </summary>
        public System.TimeSpan MetricOverRunTime { get; set; }

        public System.DateTime StartDate { get; set; }

        public TicketMetricStatus Status { get; set; }

        public TicketMetricEvent TicketMetricEvent { get; set; }
    }
}
