/*
 * Report result with separate lists for row items and total rows; both lists start empty and have
 * no setters.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricCourseReport
{
    public class MetricCourseResult : IReportResult
    {
        public MetricCourseResult()
        {
            Items = new List<MetricCourseItem>();
            Total = new List<MetricCourseItem>();
        }

        public List<MetricCourseItem> Items { get; }

        public List<MetricCourseItem> Total { get; }
    }
}
