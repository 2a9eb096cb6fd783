/*
 * Builds the summary variant of the metrics in closed tickets report: one row counted over all
 * filtered tickets for a single metric.
 */
namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport
{
    using System;
    using System.Linq;
    using Tallarel.Core.Domain;
    using Tallarel.Helpdesk.DomainModel.Reports;
    using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
    using Tallarel.Helpdesk.JsonSerialization;
    using Tallarel.Helpdesk.ServiceLevelAgreements;
    using Tallarel.nVision.Web.DateAndTime;
    using Tallarel.nVision.Web.Exceptions;

    internal class MetricsInClosedTicketsSummaryReportBuilder : MetricsInClosedTicketsReportBuilder
    {
        public MetricsInClosedTicketsSummaryReportBuilder(ITicketMetricEventService ticketMetricEventService,
            IJsonObjectSerializer jsonObjectSerializer, DateTimeZones dateTimeZones,
            ITicketMetricTimeService ticketMetricTimeService, IMetricRepository metricRepository) : base(
            ticketMetricEventService, jsonObjectSerializer, dateTimeZones, ticketMetricTimeService, metricRepository)
        {
        }

        public override ReportType ReportType => ReportType.SlaInClosedTicketsSummary;

        public override IReportResult Process(Report report)
        {
            var parameters = _jsonObjectSerializer.Deserialize<Parameters>(report.RequestJson);

            // MetricId must be present; when it is missing the check fails with the
            // ArgumentException built by the lambda, before any lookup or counting.
            Require.IsTrue<ArgumentException<Parameters>>(parameters.MetricId.HasValue,
                () => new ArgumentException<Parameters>("MetricId is required!"));

            // The metric is loaded first because CountStatisticsForGroup takes it alongside the
            // tickets.
            var metric = _metricRepository.Get(parameters.MetricId.Value);

            var dtos = GetFilteredTickets(parameters).ToArray();
            var singleSummaryItem = CountStatisticsForGroup(dtos, metric);

            // The collection initializer adds to the get-only Items list, which the constructor
            // has already created, so the result holds exactly one row.
            var result = new SummaryMetricsInClosedTicketsResult()
                         {
                             Items = { singleSummaryItem }
                         };

            return result;
        }
    }
}
