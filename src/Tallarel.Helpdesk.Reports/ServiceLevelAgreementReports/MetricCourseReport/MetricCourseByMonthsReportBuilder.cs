/*
 * Builds the month-by-month SLA course report. It filters the tickets once, asks the date range
 * provider for the UTC start of each month between the start and end dates, and gives each month
 * the metrics that fall before the next month's start. A month with no metrics still gets an empty
 * list.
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

    internal class MetricCourseByMonthsReportBuilder : MetricCourseByDateReportBuilder
    {
        public MetricCourseByMonthsReportBuilder(ITicketMetricEventService ticketMetricEventService,
            IJsonObjectSerializer jsonObjectSerializer,
            DateTimeZones dateTimeZones, IDateRangeProvider dateRangeProvider) : base(ticketMetricEventService,
            jsonObjectSerializer, dateTimeZones, dateRangeProvider)
        {
        }

        public override ReportType ReportType => ReportType.SlaCourseMonths;

        protected override Dictionary<DateTime, List<MetricCourseDto>> GetMetricsGroups(Parameters parameters)
        {
            // The filtered tickets are turned into an array once, so every month reuses them
            // instead of running the filter again.
            var metricsDtos = GetFilteredTickets(parameters).ToArray();
            var grouped = new Dictionary<DateTime, List<MetricCourseDto>>();
            var months = _dateRangeProvider.GetMonthsDateRange(parameters.StartDate, parameters.EndDate,
                parameters.TimeZoneInfo);

            foreach (var d in months)
            {
                // AddMonths is applied in local time, so the month lengths and DST shifts of that
                // time zone are respected.
                var nextMonth = _dateTimeZones.ConvertToUTC(_dateTimeZones.ConvertFromUTC(d, parameters.TimeZoneInfo).AddMonths(1),
                    parameters.TimeZoneInfo);
                // The key is the UTC month start. Add throws if the provider returns the same
                // start twice. For example, a March that starts at local midnight in a zone that
                // moves its clocks forward that month spans 31 days minus one hour in UTC.
                grouped.Add(d, GetMetricsForDateDateRange(metricsDtos, d, nextMonth).ToList());
            }

            return grouped;
        }
    }
}
