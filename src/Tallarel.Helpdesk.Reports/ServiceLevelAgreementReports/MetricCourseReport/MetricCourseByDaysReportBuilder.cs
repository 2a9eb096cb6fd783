/*
 * Builds the course report with one group per day in the requested range, keyed by the day start
 * returned by the date range provider.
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

    internal class MetricCourseByDaysReportBuilder : MetricCourseByDateReportBuilder
    {
        public MetricCourseByDaysReportBuilder(ITicketMetricEventService ticketMetricEventService,
            IJsonObjectSerializer jsonObjectSerializer,
            DateTimeZones dateTimeZones, IDateRangeProvider dateRangeProvider) : base(ticketMetricEventService,
            jsonObjectSerializer, dateTimeZones, dateRangeProvider)
        {
        }

        public override ReportType ReportType => ReportType.SlaCourseDays;

        protected override Dictionary<DateTime, List<MetricCourseDto>> GetMetricsGroups(Parameters parameters)
        {
            var metricsDtos = GetFilteredTickets(parameters).ToArray();
            var grouped = new Dictionary<DateTime, List<MetricCourseDto>>();
            var days = _dateRangeProvider.GetDaysDateRange(parameters.StartDate, parameters.EndDate,
                parameters.TimeZoneInfo);
            foreach (var d in days)
            {
                // The window end is found by converting the day start to the report time zone,
                // adding one day and converting back, so a window spans one local calendar day
                // rather than a fixed 24 hours.
                var nextDay = _dateTimeZones.ConvertToUTC(_dateTimeZones.ConvertFromUTC(d, parameters.TimeZoneInfo).AddDays(1),
                    parameters.TimeZoneInfo);
                // Dictionary.Add throws if the provider returns the same day twice.
                grouped.Add(d, GetMetricsForDateDateRange(metricsDtos, d, nextDay).ToList());
            }

            return grouped;
        }
    }
}
