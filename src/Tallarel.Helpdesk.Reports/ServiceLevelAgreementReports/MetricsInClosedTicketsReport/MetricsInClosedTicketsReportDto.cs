namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport
{
    using Tallarel.Helpdesk.DomainModel.TicketEvents;
    using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;

    /// <summary>
    /// Each event is null when the ticket has not reached that stage for the metric.
    /// </summary>
    internal class MetricsInClosedTicketsReportDto : MetricDto
    {
        /// <summary>
        /// Metric Canceled
        /// </summary>
        public TicketMetricEvent MetricCanceled { get; set; }

        /// <summary>
        /// Metric Closed
        /// </summary>
        public TicketMetricEvent MetricClosed { get; set; }

        /// <summary>
        /// Metric OverRun
        /// </summary>
        public TicketMetricEvent MetricOverRun { get; set; }

        /// <summary>
        /// Ticket Closed
        /// </summary>
        public TicketEvent TicketClosed { get; set; }
    }
}
