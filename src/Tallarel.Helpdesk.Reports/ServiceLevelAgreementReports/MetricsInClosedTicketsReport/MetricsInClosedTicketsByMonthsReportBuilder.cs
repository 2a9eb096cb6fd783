/*
 * Splits filtered closed-ticket rows into one group per month, keyed by each start date that the
 * date range provider returns for the requested range and time zone. A month's end is computed in
 * the report's time zone by adding one calendar month to the local start and converting back to
 * UTC. As a result, month lengths follow the calendar rather than a fixed span. A row falls in a
 * month by the creation date of its closing event. Months with no matching rows still get an empty
 * group.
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
    internal class MetricsInClosedTicketsByMonthsReportBuilder : MetricsInClosedTicketsByGroupReport<DateTime>
    {
        private readonly IDateRangeProvider _dateRangeProvider;

        public MetricsInClosedTicketsByMonthsReportBuilder(ITicketMetricEventService ticketMetricEventService, IJsonObjectSerializer jsonObjectSerializer, DateTimeZones dateTimeZones, ITicketMetricTimeService ticketMetricTimeService, IMetricRepository metricRepository,
            IDateRangeProvider dateRangeProvider) :
            base(ticketMetricEventService, jsonObjectSerializer, dateTimeZones, ticketMetricTimeService, metricRepository)
        {
            _dateRangeProvider = dateRangeProvider;
        }

        public override ReportType ReportType => ReportType.SlaInClosedTicketsMonths;

        protected override Dictionary<DateTime, List<MetricsInClosedTicketsReportDto>> GetMetricsGroups(Parameters parameters)
        {
            // Converted to an array once because every month's filter runs over the whole set
            // again.
            var filteredTickets = GetFilteredTickets(parameters).ToArray();
            var groupedTickets = new Dictionary<DateTime, List<MetricsInClosedTicketsReportDto>>();
            foreach (var startDate in _dateRangeProvider.GetMonthsDateRange(parameters.StartDate, parameters.EndDate, parameters.TimeZoneInfo))
            {
                // Example: a local start of 1 March gives a local end of 1 April, so that bucket
                // spans 31 days; a 1 February start spans 28 or 29.
                var endDate = _dateTimeZones.ConvertToUTC(_dateTimeZones.ConvertFromUTC(startDate, parameters.TimeZoneInfo).AddMonths(1), parameters.TimeZoneInfo);
                // Rows without a closing event hand null to IsDateInRange; the filter runs at once
                // through ToList below.
                var filteredTicketsInTimeFrame = filteredTickets.Where(dto => IsDateInRange(dto.TicketClosed?.CreationDate, startDate, endDate));
                // Add throws if the provider repeats a start date.
                groupedTickets.Add(startDate, filteredTicketsInTimeFrame.ToList());
            }

            return groupedTickets;
        }
    }
}
