/*
 * Groups the counters for one report row: new metrics, metrics overrun in the period, and closed
 * metrics with how many of those overran. An optional identifier labels the row.
 */
namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricCourseReport
{
    public class MetricCourseItem
    {
        /// <summary>
        /// The counts are floats, so the int counts passed by the builder convert implicitly.
        /// </summary>
        public MetricCourseItem(float newMetricsCount, float overRunMetricsCount, float closedMetricsCount,
            float closedOverRunMetricCount, object identifier = null)
        {
            NewMetrics = new NewMetricCountItem { NewCount = newMetricsCount };
            OverRunMetrics = new MetricOverRunCountItem { OverRunCount = overRunMetricsCount };
            ClosedMetrics = new MetricClosedCountItem { ClosedCount = closedMetricsCount, OverRunCount = closedOverRunMetricCount };
            Identifier = identifier;
        }

        /// <summary>
        /// Leaves every count at zero and Identifier null; the builder returns this for an empty
        /// ticket set.
        /// </summary>
        public MetricCourseItem()
        {
            NewMetrics = new NewMetricCountItem();
            OverRunMetrics = new MetricOverRunCountItem();
            ClosedMetrics = new MetricClosedCountItem();
        }

        public MetricClosedCountItem ClosedMetrics { get; set; }

        public object Identifier { get; set; }

        public NewMetricCountItem NewMetrics { get; set; }

        public MetricOverRunCountItem OverRunMetrics { get; set; }
    }
}
