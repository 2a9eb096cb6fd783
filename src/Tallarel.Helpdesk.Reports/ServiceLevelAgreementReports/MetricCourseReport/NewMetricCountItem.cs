/*
 * Wraps the count of newly entered metrics, stored as a float.
 */
namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricCourseReport
{
    public class NewMetricCountItem
    {
        public float NewCount { get; set; }
    }
}
