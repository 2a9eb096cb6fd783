/*
 * Carries a nullable percentage value for the closed-tickets metrics report.
 */
namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport
{
    public class MetricPercentageItem
    {
        public float? Percentage { get; set; }
    }
}
