/*
 * Runs the shared pipeline for closed-ticket SLA metric reports that are split into groups of any
 * key type. Process reads Parameters from the report's request JSON, requires a MetricId and loads
 * that metric, then asks the subclass for its groups and walks them in OrderGroups order. Each
 * group becomes one result item tagged with the group key. After the groups, an average item and
 * then a summary item, both computed from those group items, are appended to Total. Subclasses
 * must supply GetMetricsGroups and may replace the default ascending key order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.nVision.Web.DateAndTime;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport
{
    internal abstract class MetricsInClosedTicketsByGroupReport<TGrupingElement> : MetricsInClosedTicketsReportBuilder
    {
        protected MetricsInClosedTicketsByGroupReport(ITicketMetricEventService ticketMetricEventService, IJsonObjectSerializer jsonObjectSerializer, DateTimeZones dateTimeZones, ITicketMetricTimeService ticketMetricTimeService, IMetricRepository metricRepository) :
            base(ticketMetricEventService, jsonObjectSerializer, dateTimeZones, ticketMetricTimeService, metricRepository)
        {
        }

        public override IReportResult Process(DomainModel.Reports.Report report)
        {
            var reportResult = new MetricsInClosedTicketsResult();
            var parameters = _jsonObjectSerializer.Deserialize<Parameters>(report.RequestJson);

            // The check runs before any repository or ticket work, and the .Value on the next line
            // relies on it.
            Require.IsTrue(parameters.MetricId.HasValue, () => new ArgumentException<Parameters>("MetricId is required!", ExceptionType.Undefined));
            var metric = _metricRepository.Get(parameters.MetricId.Value);

            var groupedTickets = GetMetricsGroups(parameters);
            foreach (var keyValuePair in OrderGroups(groupedTickets))
            {
                // Empty groups still reach the statistics call and produce an item, so every key
                // returned by GetMetricsGroups yields a row.
                var countItem = CountStatisticsForGroup(keyValuePair.Value.ToArray(), metric);
                // Identifier is typed object, so the key is stored boxed, for example a DateTime
                // period start or an int assignee id.
                countItem.Identifier = keyValuePair.Key;

                reportResult.Items.Add(countItem);
            }

            // Totals are derived from the per-group items, including those built from empty
            // groups, not from the raw ticket rows.
            var averageItem = CountAverageStatistics(reportResult.Items);
            var summaryItem = CountSummaryStatistics(reportResult.Items);

            reportResult.Total.Add(averageItem);
            reportResult.Total.Add(summaryItem);

            return reportResult;
        }

        protected abstract Dictionary<TGrupingElement, List<MetricsInClosedTicketsReportDto>> GetMetricsGroups(Parameters parameters);

        protected virtual IOrderedEnumerable<KeyValuePair<TGrupingElement, List<MetricsInClosedTicketsReportDto>>> OrderGroups(
            Dictionary<TGrupingElement, List<MetricsInClosedTicketsReportDto>> allGroups)
        {
            // Uses the key type's default comparer; DateTime keys such as the 3rd, 1st and 2nd
            // come out as the 1st, 2nd and 3rd.
            return allGroups.OrderBy(d => d.Key);
        }
    }
}
