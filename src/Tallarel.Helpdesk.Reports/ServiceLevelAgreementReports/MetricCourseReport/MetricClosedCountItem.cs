namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricCourseReport
{
    /// <summary>
    /// The counts are floats so that the averages can hold fractional values.
    /// </summary>
    public class MetricClosedCountItem
    {
        /// <summary>
        /// Count of Closed Metric
        /// </summary>
        public float ClosedCount { get; set; }

        /// <summary>
        /// Count of closed OverRun Metrics
        /// </summary>
        public float OverRunCount { get; set; }
    }
}
