/*
 * Process for course reports keyed by int id, where -1 means no assignee or no department. Real
 * ids become Items rows in the subclass's order, the -1 group is counted separately into
 * Additionally, and Total gets only a sum of the Items rows, so -1 tickets are left out of it.
 */
namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricCourseReport
{
    using System.Collections.Generic;
    using System.Linq;
    using Tallarel.Helpdesk.JsonSerialization;
    using Tallarel.Helpdesk.ServiceLevelAgreements;
    using Tallarel.nVision.Web.DateAndTime;

    internal abstract class MetricCourseWithAditionalReportBuilder : MetricCourseByGroupReportBuilder<int>
    {
        protected MetricCourseWithAditionalReportBuilder(ITicketMetricEventService ticketMetricEventService,
            IJsonObjectSerializer jsonObjectSerializer,
            DateTimeZones dateTimeZones) : base(ticketMetricEventService,
            jsonObjectSerializer, dateTimeZones)
        {
        }

        public override IReportResult Process(DomainModel.Reports.Report report)
        {
            var result = new ExtendMetricCourseResult();

            var parameters = _jsonObjectSerializer.Deserialize<Parameters>(report.RequestJson);

            var grouped = GetMetricsGroups(parameters);
            var orderedGroupsExceptUnassigned = OrderGroups(grouped)
                                                .Where(i => i.Key != -1);

            foreach (var d in orderedGroupsExceptUnassigned)
            {
                var singleResultItem = CountStatisticsForGroup(d.Value.ToArray());
                singleResultItem.Identifier = d.Key;
                result.Items.Add(singleResultItem);
            }

            // SingleOrDefault on a missing key yields a default pair whose Value is null, hence
            // the fallback to an empty list.
            var noIdItems = grouped.SingleOrDefault(d => d.Key == -1).Value ?? new List<MetricCourseDto>();

            // An empty -1 group adds nothing, so Additionally stays empty when every ticket had an
            // id.
            if (noIdItems.Any())
            {
                var noIdItemsResult = CountStatisticsForGroup(noIdItems.ToArray());
                noIdItemsResult.Identifier = "unassigned";
                result.Additionally.Add(noIdItemsResult);
            }

            var summaryResult = CountSummaryStatistics(result.Items);

            result.Total.Add(summaryResult);

            return result;
        }
    }
}
