/*
 * Summary report result: a list with no setter that starts empty, to which the summary builder
 * adds its single item.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricCourseReport
{
    public class SummaryMetricCourseResult : IReportResult
    {
        public SummaryMetricCourseResult()
        {
            Items = new List<MetricCourseItem>();
        }

        public List<MetricCourseItem> Items { get; }
    }
}
