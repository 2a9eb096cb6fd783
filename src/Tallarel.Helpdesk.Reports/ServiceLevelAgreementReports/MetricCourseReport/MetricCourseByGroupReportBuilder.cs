/*
 * Shared base for course reports that split tickets into keyed groups. Subclasses supply
 * GetMetricsGroups and may override OrderGroups; their Process methods count one row per group,
 * then use CountSummaryStatistics and CountAvarageStatistics to build totals.
 */
namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricCourseReport
{
    using System.Collections.Generic;
    using System.Linq;
    using Tallarel.Core.Domain;
    using Tallarel.Helpdesk.JsonSerialization;
    using Tallarel.Helpdesk.ServiceLevelAgreements;
    using Tallarel.nVision.Web.DateAndTime;
    using Tallarel.nVision.Web.Exceptions;

    internal abstract class MetricCourseByGroupReportBuilder<TGrupingElement> : MetricCourseReportBuilder
    {
        protected abstract Dictionary<TGrupingElement, List<MetricCourseDto>> GetMetricsGroups(Parameters parameters);

        protected MetricCourseByGroupReportBuilder(ITicketMetricEventService ticketMetricEventService,
            IJsonObjectSerializer jsonObjectSerializer,
            DateTimeZones dateTimeZones) : base(ticketMetricEventService,
            jsonObjectSerializer, dateTimeZones)
        {
        }

        /// <summary>
        /// Accepts only the row built by CountSummaryStatistics, recognised by its "sum"
        /// Identifier, and divides each of its four counts by itemsCount, the number of rows that
        /// sum was built from.
        /// </summary>
        protected MetricCourseItem CountAvarageStatistics(MetricCourseItem summaryResult, int itemsCount)
        {
            Require.IsTrue(summaryResult.Identifier.Equals("sum"), () => new ArgumentException<MetricCourseItem>("Presented item is not summary item"));
            var newCount = summaryResult.NewMetrics.NewCount / itemsCount;
            var overRunCount = summaryResult.OverRunMetrics.OverRunCount / itemsCount;
            var closedCount = summaryResult.ClosedMetrics.ClosedCount / itemsCount;
            var closedOverRunCount = summaryResult.ClosedMetrics.OverRunCount / itemsCount;

            return new MetricCourseItem(newCount, overRunCount, closedCount, closedOverRunCount, "average");
        }

        protected MetricCourseItem CountSummaryStatistics(List<MetricCourseItem> resultItems)
        {
            // Each of the four counts is added up across all rows, and an empty list gives zeros;
            // rows with 2, 0 and 5 new metrics give a new count of 7.
            var newCount = resultItems.Select(i => i.NewMetrics.NewCount).Sum();
            var overRunCount = resultItems.Select(i => i.OverRunMetrics.OverRunCount).Sum();
            var closedCount = resultItems.Select(i => i.ClosedMetrics.ClosedCount).Sum();
            var closedOverRunCount = resultItems.Select(i => i.ClosedMetrics.OverRunCount).Sum();

            return new MetricCourseItem(newCount, overRunCount, closedCount, closedOverRunCount, "sum");
        }

        protected virtual IOrderedEnumerable<KeyValuePair<TGrupingElement, List<MetricCourseDto>>> OrderGroups(
            Dictionary<TGrupingElement, List<MetricCourseDto>> allGroups)
        {
            // Default order is ascending by key, which gives chronological rows for DateTime keys.
            return allGroups.OrderBy(d => d.Key);
        }
    }
}
