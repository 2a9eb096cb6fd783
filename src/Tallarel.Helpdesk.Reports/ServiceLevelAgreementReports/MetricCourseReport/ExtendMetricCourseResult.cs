/*
 * Extends the metric course result with an Additionally list, created empty in the constructor so
 * it is never null.
 */
namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricCourseReport
{
    using System.Collections.Generic;

    public class ExtendMetricCourseResult : MetricCourseResult
    {
        public ExtendMetricCourseResult()
        {
            Additionally = new List<MetricCourseItem>();
        }

        public List<MetricCourseItem> Additionally { get; }
    }
}
