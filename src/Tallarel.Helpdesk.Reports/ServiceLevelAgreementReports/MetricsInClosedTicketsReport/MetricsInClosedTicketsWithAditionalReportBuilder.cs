/*
 * Builds the closed-tickets metric statistics for one required metric, grouped by an integer key.
 * It throws when the request has no MetricId, then loads that metric and groups and orders its
 * records. Each group except key -1 becomes a row in Items. The -1 group is computed the same way
 * but goes into Additionally under the identifier "unassigned". Total holds one summary computed
 * from Items alone, so the unassigned records never count toward it.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.nVision.Web.DateAndTime;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport
{
    internal abstract class MetricsInClosedTicketsWithAditionalReportBuilder : MetricsInClosedTicketsByGroupReport<int>
    {
        protected MetricsInClosedTicketsWithAditionalReportBuilder(ITicketMetricEventService ticketMetricEventService, IJsonObjectSerializer jsonObjectSerializer, DateTimeZones dateTimeZones, ITicketMetricTimeService ticketMetricTimeService, IMetricRepository metricRepository)
            : base(ticketMetricEventService, jsonObjectSerializer, dateTimeZones, ticketMetricTimeService, metricRepository) {}

        public override IReportResult Process(Report report)
        {
            var result = new ExtendMetricsInClosedTicketsResult();
            var parameters = _jsonObjectSerializer.Deserialize<Parameters>(report.RequestJson);

            // The message is evaluated lazily, only when the check fails.
            Require.IsTrue<ArgumentException<Parameters>>(parameters.MetricId.HasValue, () => new ArgumentException<Parameters>("MetricId is required!"));
            var metric = _metricRepository.Get(parameters.MetricId.Value);
            var groups = GetMetricsGroups(parameters);

            var orderedGroups = OrderGroups(groups);
            // Key -1 is the unassigned group and is handled separately below, so it is never added
            // to Items.
            foreach (var group in orderedGroups.Where(i => i.Key != -1))
            {
                var statistics = CountStatisticsForGroup(group.Value.ToArray(), metric);
                // The row is identified by the group key, for example an id of 7 for group 7.
                statistics.Identifier = group.Key;

                result.Items.Add(statistics);
            }

            // The ?? supplies an empty list when no -1 group value is found, so the Any check
            // below simply skips the unassigned row.
            var unassigned = orderedGroups.SingleOrDefault(i => i.Key == -1).Value ?? new System.Collections.Generic.List<MetricsInClosedTicketsReportDto>();
            if (unassigned.Any())
            {
                var statistics = CountStatisticsForGroup(unassigned.ToArray(), metric);
                statistics.Identifier = "unassigned";
                result.Additionally.Add(statistics);
            }

            // Summarizes only Items; the unassigned statistics in Additionally are left out of the
            // total.
            var summaryStatistics = CountSummaryStatistics(result.Items);
            result.Total.Add(summaryStatistics);
            return result;
        }
    }
}
