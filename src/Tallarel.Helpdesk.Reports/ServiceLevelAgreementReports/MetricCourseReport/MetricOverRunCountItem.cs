/*
 * Wraps a single overrun count, stored as a float.
 */
namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricCourseReport
{
    public class MetricOverRunCountItem
    {
        public float OverRunCount { get; set; }
    }
}
