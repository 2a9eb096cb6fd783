/*
 * Carries the average, maximal and total over-run durations in minutes, each one nullable.
 */
namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport
{
    public class MetricOverRunTimeItem
    {
        public double? AverageMinutes { get; set; }

        public double? MaximalMinutes { get; set; }

        public double? TotalMinutes { get; set; }
    }
}
