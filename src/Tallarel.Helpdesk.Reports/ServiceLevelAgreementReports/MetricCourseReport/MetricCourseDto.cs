namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricCourseReport
{
    using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;

    /// <summary>
    /// NewMetricOverRun is set only when the overrun falls inside the reporting period, while
    /// MetricOverRun keeps the overrun whenever it happened.
    /// </summary>
    internal class MetricCourseDto : MetricDto
    {
        /// <summary>
        /// Metric Closed
        /// </summary>
        public TicketMetricEvent MetricClosed { get; set; }

        /// <summary>
        /// Metric Entred
        /// </summary>
        public TicketMetricEvent MetricEntred { get; set; }

        /// <summary>
        /// Metric OverRun
        /// </summary>
        public TicketMetricEvent MetricOverRun { get; set; }

        /// <summary>
        /// New Metric OverRun
        /// </summary>
        public TicketMetricEvent NewMetricOverRun { get; set; }
    }
}
