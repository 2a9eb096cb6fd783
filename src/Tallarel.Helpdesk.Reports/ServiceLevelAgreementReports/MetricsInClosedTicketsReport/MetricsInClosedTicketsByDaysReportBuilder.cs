/*
 * Splits filtered closed-ticket rows into one group per day, keyed by each start date that the
 * date range provider yields for the requested range and time zone. Each day's end is found by
 * moving the start into the report's time zone, adding one day there and converting back to UTC.
 * This makes the end the same local clock time on the next day rather than a fixed offset in UTC.
 * A row falls in a day by the creation date of its closing event. Every day gets a key, even one
 * that matches no rows.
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
    internal class MetricsInClosedTicketsByDaysReportBuilder : MetricsInClosedTicketsByGroupReport<DateTime>
    {
        private readonly IDateRangeProvider _dateRangeProvider;

        public override ReportType ReportType => ReportType.SlaInClosedTicketsDays;

        public MetricsInClosedTicketsByDaysReportBuilder(ITicketMetricEventService ticketMetricEventService, IJsonObjectSerializer jsonObjectSerializer, DateTimeZones dateTimeZones, ITicketMetricTimeService ticketMetricTimeService, IMetricRepository metricRepository,
            IDateRangeProvider dateRangeProvider) :
            base(ticketMetricEventService, jsonObjectSerializer, dateTimeZones, ticketMetricTimeService, metricRepository)
        {
            _dateRangeProvider = dateRangeProvider;
        }

        protected override Dictionary<DateTime, List<MetricsInClosedTicketsReportDto>> GetMetricsGroups(Parameters parameters)
        {
            // Materialised once because the Where below scans the whole set again for every day.
            var filteredTickets = GetFilteredTickets(parameters).ToArray();
            var groupedTickets = new Dictionary<DateTime, List<MetricsInClosedTicketsReportDto>>();
            foreach (var startDate in _dateRangeProvider.GetDaysDateRange(parameters.StartDate, parameters.EndDate, parameters.TimeZoneInfo))
            {
                // Example: a start at local midnight of the 10th yields an end at local midnight
                // of the 11th, expressed in UTC.
                var endDate = _dateTimeZones.ConvertToUTC(_dateTimeZones.ConvertFromUTC(startDate, parameters.TimeZoneInfo).AddDays(1), parameters.TimeZoneInfo);
                // A row with no closing event passes null to IsDateInRange; ToList on the next
                // line evaluates the filter at once for this day's bounds.
                var filteredTicketsInTimeFrame = filteredTickets.Where(dto => IsDateInRange(dto.TicketClosed?.CreationDate, startDate, endDate));
                // Dictionary.Add throws on a repeated key, so the provider's start dates must be
                // distinct.
                groupedTickets.Add(startDate, filteredTicketsInTimeFrame.ToList());
            }

            return groupedTickets;
        }
    }
}
