/*
 * Builds the week-by-week SLA course report. It filters the tickets once, asks the date range
 * provider for the UTC start of each week between the start and end dates, and gives each week the
 * metrics that fall before the next week's start. A week with no metrics still gets an empty list.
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

    internal class MetricCourseByWeeksReportBuilder : MetricCourseByDateReportBuilder
    {
        public MetricCourseByWeeksReportBuilder(ITicketMetricEventService ticketMetricEventService,
            IJsonObjectSerializer jsonObjectSerializer,
            DateTimeZones dateTimeZones, IDateRangeProvider dateRangeProvider) : base(ticketMetricEventService,
            jsonObjectSerializer, dateTimeZones, dateRangeProvider)
        {
        }

        public override ReportType ReportType => ReportType.SlaCourseWeeks;

        protected override Dictionary<DateTime, List<MetricCourseDto>> GetMetricsGroups(Parameters parameters)
        {
            // The filtered tickets are turned into an array once, so each week reuses them.
            var metricsDtos = GetFilteredTickets(parameters).ToArray();
            var grouped = new Dictionary<DateTime, List<MetricCourseDto>>();
            var weeks = _dateRangeProvider.GetWeeksDateRange(parameters.StartDate, parameters.EndDate,
                parameters.TimeZoneInfo);

            foreach (var d in weeks)
            {
                // Seven local days are added, not 168 hours, so the week stays aligned across a
                // DST change.
                var nextWeek = _dateTimeZones.ConvertToUTC(_dateTimeZones.ConvertFromUTC(d, parameters.TimeZoneInfo).AddDays(7),
                    parameters.TimeZoneInfo);
                // The key is the UTC week start, and a duplicate start makes Add throw. For
                // example, a week that holds a forward clock change spans 167 hours in UTC.
                grouped.Add(d, GetMetricsForDateDateRange(metricsDtos, d, nextWeek).ToList());
            }

            return grouped;
        }
    }
}
