/*
 * Holds one report row: closed and overrun counts, a percentage, overrun times and an average
 * closing time, each in its own nested item. Identifier names the group the row belongs to. The
 * parameterless constructor creates empty nested items, so none is null right after construction.
 * The other constructor fills the nested items from scalar values. Neither constructor sets
 * Identifier; the grouped report's Process sets it to the group key.
 */
namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport
{
    public class MetricsInClosedTicketsItem
    {
        public MetricsInClosedTicketsItem()
        {
            ClosedMetrics = new MetricCountItem();
            ClosedMetricWithOutCanceledPercentage = new MetricPercentageItem();
            MetricOverRunOverRunTime = new MetricOverRunTimeItem();
            MetricClosedTime = new MetricClosedTimeItem();
        }

        /// <summary>
        /// Nullable arguments pass through unchanged, so a null from the caller stays null in the
        /// nested item; the three overrun times map to average, maximal and total minutes, in that
        /// order.
        /// </summary>
        public MetricsInClosedTicketsItem(float closedMetricCount, float closedOverRunMetricsCount, float? closedMetricWithoutCanceledPercentage,
            double? avarageMetricOverRunTime, double? maximalMetricOverRunTime, double? totalMetricOverRunTime, double? avarageMetricClosedTime)
        {
            ClosedMetrics = new MetricCountItem
            {
                ClosedCount = closedMetricCount,
                OverRunCount = closedOverRunMetricsCount
            };

            ClosedMetricWithOutCanceledPercentage = new MetricPercentageItem
            {
                Percentage = closedMetricWithoutCanceledPercentage
            };

            MetricOverRunOverRunTime = new MetricOverRunTimeItem
            {
                AverageMinutes = avarageMetricOverRunTime,
                MaximalMinutes = maximalMetricOverRunTime,
                TotalMinutes = totalMetricOverRunTime
            };

            MetricClosedTime = new MetricClosedTimeItem
            {
                AverageMinutes = avarageMetricClosedTime
            };
        }

        public MetricCountItem ClosedMetrics { get; set; }

        public MetricPercentageItem ClosedMetricWithOutCanceledPercentage { get; set; }

        public MetricOverRunTimeItem MetricOverRunOverRunTime { get; set; }

        /// <summary>
        /// Typed object so the same row type can carry an int assignee id, with -1 for unassigned,
        /// or a DateTime period start.
        /// </summary>
        public object Identifier { get; set; }

        public MetricClosedTimeItem MetricClosedTime { get; set; }
    }
}
