/*
 * Carries the counts of closed and over-run metrics, stored as floats.
 */
namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport
{
    public class MetricCountItem
    {
        public float ClosedCount { get; set; }
        public float OverRunCount { get; set; }
    }
}
