/*
 * Base for course reports grouped by point in time. Process reads the request parameters, asks the
 * subclass for date-keyed groups, counts statistics per group in key order, then appends an
 * average and a sum row to Total. GetMetricsForDateDateRange is the helper subclasses use to cut
 * tickets down to the events that fall in one window.
 */
namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricCourseReport
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Tallarel.Helpdesk.DomainModel.Reports;
    using Tallarel.Helpdesk.JsonSerialization;
    using Tallarel.Helpdesk.ServiceLevelAgreements;
    using Tallarel.nVision.Web.DateAndTime;

    internal abstract class MetricCourseByDateReportBuilder : MetricCourseByGroupReportBuilder<DateTime>
    {
        protected readonly IDateRangeProvider _dateRangeProvider;

        protected MetricCourseByDateReportBuilder(ITicketMetricEventService ticketMetricEventService,
            IJsonObjectSerializer jsonObjectSerializer,
            DateTimeZones dateTimeZones, IDateRangeProvider dateRangeProvider) : base(ticketMetricEventService,
            jsonObjectSerializer, dateTimeZones)
        {
            _dateRangeProvider = dateRangeProvider;
        }

        public override IReportResult Process(Report report)
        {
            var result = new MetricCourseResult();
            var parameters = _jsonObjectSerializer.Deserialize<Parameters>(report.RequestJson);

            var grouped = GetMetricsGroups(parameters);

            // Each group's key, a DateTime under the default ascending order, becomes the row
            // Identifier.
            foreach (var d in OrderGroups(grouped))
            {
                var singleResultItem = CountStatisticsForGroup(d.Value.ToArray());
                singleResultItem.Identifier = d.Key;
                result.Items.Add(singleResultItem);
            }

            var summaryResult = CountSummaryStatistics(result.Items);
            // The average divides the summed counts by the number of rows, empty ones included; 12
            // new metrics over 4 days give 3.
            var averageResult = CountAvarageStatistics(summaryResult, result.Items.Count);

            // Total holds the average first and the sum second.
            result.Total.Add(averageResult);
            result.Total.Add(summaryResult);

            return result;
        }

        protected IEnumerable<MetricCourseDto> GetMetricsForDateDateRange(MetricCourseDto[] metricsDtos, DateTime startDate,
            DateTime endDate)
        {
            // A ticket is kept when at least one of its closed, entered or overrun event dates
            // falls in the window, and a new DTO is built for it, so the DTOs in the input array
            // are not modified.
            return (from dto in metricsDtos
                     let c = new
                     {
                             dto = dto,
                             metricEventsDates = new DateTime?[]
                             {
                                     dto.MetricClosed?.CreationDate, dto.MetricEntred?.CreationDate,
                                     dto.MetricOverRun?.CreationDate
                             }
                     }
                     where c.metricEventsDates.Any(date => IsDateInRange(date, startDate, endDate))
                     select new MetricCourseDto()
                            {
                                    // Closed, entered and NewMetricOverRun are copied only when
                                    // their own date is in the window, while MetricOverRun is
                                    // always copied, so a ticket that overran earlier still
                                    // carries its overrun event. A ticket can therefore appear in
                                    // several windows, once for each window holding one of its
                                    // events.
                                    Ticket = c.dto.Ticket,
                                    MetricClosed =
                                            IsDateInRange(c.dto.MetricClosed?.CreationDate, startDate, endDate)
                                                    ? c.dto.MetricClosed
                                                    : null,
                                    NewMetricOverRun =
                                            IsDateInRange(c.dto.MetricOverRun?.CreationDate, startDate, endDate)
                                                    ? c.dto.MetricOverRun
                                                    : null,
                                    MetricOverRun = c.dto.MetricOverRun,
                                    MetricEntred =
                                            IsDateInRange(c.dto.MetricEntred?.CreationDate, startDate, endDate)
                                                    ? c.dto.MetricEntred
                                                    : null
                            });
        }
    }
}
