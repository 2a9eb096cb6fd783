/*
 * Splits filtered closed-ticket rows into one group per week, keyed by each start date that the
 * date range provider returns for the requested range and time zone. A week's end is found by
 * moving the start into the report's time zone, adding seven days there and converting back to
 * UTC. This keeps the end at the same local clock time a week later. A row falls in a week by the
 * creation date of its closing event. Weeks without matching rows still appear, with an empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.nVision.Web.DateAndTime;

namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport
{
    internal class MetricsInClosedTicketsByWeeksReportBuilder : MetricsInClosedTicketsByGroupReport<DateTime>
    {
        private readonly IDateRangeProvider _dateRangeProvider;

        public MetricsInClosedTicketsByWeeksReportBuilder(ITicketMetricEventService ticketMetricEventService, IJsonObjectSerializer jsonObjectSerializer, DateTimeZones dateTimeZones, ITicketMetricTimeService ticketMetricTimeService, IMetricRepository metricRepository,
            IDateRangeProvider dateRangeProvider) :
            base(ticketMetricEventService, jsonObjectSerializer, dateTimeZones, ticketMetricTimeService, metricRepository)
        {
            _dateRangeProvider = dateRangeProvider;
        }

        public override ReportType ReportType => ReportType.SlaInClosedTicketsWeeks;

        protected override Dictionary<DateTime, List<MetricsInClosedTicketsReportDto>> GetMetricsGroups(Parameters parameters)
        {
            // Materialised once so that the per-week filters below rescan an array instead of the
            // source query.
            var filteredTickets = GetFilteredTickets(parameters).ToArray();
            var groupedTickets = new Dictionary<DateTime, List<MetricsInClosedTicketsReportDto>>();
            foreach (var startDate in _dateRangeProvider.GetWeeksDateRange(parameters.StartDate, parameters.EndDate, parameters.TimeZoneInfo))
            {
                // Example: a start at local 00:00 on the 4th gives an end at local 00:00 on the
                // 11th, stored in UTC.
                var endDate = _dateTimeZones.ConvertToUTC(_dateTimeZones.ConvertFromUTC(startDate, parameters.TimeZoneInfo).AddDays(7), parameters.TimeZoneInfo);
                // A row lacking a closing event passes null as the date; ToList on the next line
                // evaluates this week's filter immediately.
                var filteredTicketsInTimeFrame = filteredTickets.Where(dto => IsDateInRange(dto.TicketClosed?.CreationDate, startDate, endDate));
                // Dictionary.Add throws on a duplicate key, so each start date from the provider
                // must be unique.
                groupedTickets.Add(startDate, filteredTicketsInTimeFrame.ToList());
            }

            return groupedTickets;
        }
    }
}
