/*
 * Carries an average duration in minutes, nullable when there is nothing to average.
 */
namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport
{
    public class MetricClosedTimeItem
    {
        public double? AverageMinutes { get; set; }
    }
}
