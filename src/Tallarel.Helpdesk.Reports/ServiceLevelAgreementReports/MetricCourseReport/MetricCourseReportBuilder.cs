/*
 * Builds the summary SLA course report for one metric. GetFilteredTickets loads the tickets
 * holding the metric and keeps those passing the assignee filter. It pairs each ticket with its
 * overrun, closed and entered events, and blanks any event dated outside the requested period,
 * except the overrun copy kept in MetricOverRun. Tickets left with no event inside the period are
 * dropped. CountStatisticsForGroup turns the remaining rows into one MetricCourseItem, and the
 * summary builder's Process wraps that item in a SummaryMetricCourseResult.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.nVision.Web.DateAndTime;
using Tallarel.nVision.Web.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using ArgumentException = Tallarel.nVision.Web.Exceptions.ArgumentExceptions;

namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricCourseReport
{
    internal abstract class MetricCourseReportBuilder : ServiceLevelAgreementReportBuilder<MetricCourseDto>
    {
        protected MetricCourseReportBuilder(ITicketMetricEventService ticketMetricEventService,
            IJsonObjectSerializer jsonObjectSerializer, DateTimeZones dateTimeZones)
            : base(ticketMetricEventService, jsonObjectSerializer, dateTimeZones)
        {
        }

        protected MetricCourseItem CountStatisticsForGroup(MetricCourseDto[] ticketMetrics)
        {
            // Empty input returns an all-zero item with a null Identifier.
            if (!ticketMetrics.Any())
            {
                return new MetricCourseItem();
            }

            var metricCount = ticketMetrics.Count(dto => dto.MetricEntred != null);
            // NewMetricOverRun is set only when the overrun fell inside the period, so this counts
            // only the overruns that happened in the period.
            var metricOverRunCount = ticketMetrics.Count(dto => dto.NewMetricOverRun != null);
            var closedMetricCount = ticketMetrics.Count(dto => dto.MetricClosed != null);
            // Counts tickets closed inside the period whose metric overran at any time.
            var closedMetricOverRunCount =
                ticketMetrics.Count(dto => dto.MetricClosed != null && dto.MetricOverRun != null);

            return new MetricCourseItem(metricCount, metricOverRunCount, closedMetricCount, closedMetricOverRunCount);
        }

        protected override IEnumerable<MetricCourseDto> GetFilteredTickets(Parameters parameters)
        {
            // Checks MetricId before its Value is read on the next line.
            Require.IsTrue<ArgumentException<Parameters>>(parameters.MetricId.HasValue,
                () => new ArgumentException<Parameters>("MetricId is required!"));

            var metricId = parameters.MetricId.Value;
            // ToList runs the service query once before filtering.
            var tickets = _ticketMetricEventService.GetMetricTickets(metricId).ToList();
            // Both period bounds are converted to UTC with the request's time zone before they are
            // compared with event dates.
            var startDateUtc = _dateTimeZones.ConvertToUTC(parameters.StartDate, parameters.TimeZoneInfo);
            var endDateUtc = _dateTimeZones.ConvertToUTC(parameters.EndDate, parameters.TimeZoneInfo);
            var assigneeFilter = GetAssigneeFilter(parameters);

            return tickets
                .Where(ticket => assigneeFilter(ticket))
                .Select(ticket => new
                {
                    ticket,
                    overRunEvent = ticket.MetricEvents.SingleOrDefault(MetricOverRunEventPredicate(metricId))
                })
                .Select(c => new
                {
                    c,
                    closedEvent = c.ticket.MetricEvents.SingleOrDefault(MetricClosedEventPredicate(metricId))
                })
                .Select(c => new
                {
                    c,
                    enteredEvent = c.c.ticket.MetricEvents.FirstOrDefault(MetricEnteredPredicate(metricId))
                })
                .Select(c => new MetricCourseDto
                {
                    Ticket = c.c.c.ticket,
                    MetricClosed = IsDateInRange(c.c.closedEvent?.CreationDate, startDateUtc, endDateUtc)
                            ? c.c.closedEvent
                            : null,
                    NewMetricOverRun = IsDateInRange(c.c.c.overRunEvent?.CreationDate, startDateUtc, endDateUtc)
                            ? c.c.c.overRunEvent
                            : null,
                    MetricOverRun = c.c.c.overRunEvent,
                    MetricEntred = IsDateInRange(c.enteredEvent?.CreationDate, startDateUtc, endDateUtc)
                            ? c.enteredEvent
                            : null,
                })
                .Where(dto => dto.MetricClosed != null || dto.MetricEntred != null || dto.NewMetricOverRun != null);
        }
    }

    /// <summary>
    /// Reports SlaCourseSummary and produces a single totals row for the whole filtered set.
    /// </summary>
    internal class MetricCourseSummaryReportBuilder : MetricCourseReportBuilder
    {
        public MetricCourseSummaryReportBuilder(ITicketMetricEventService ticketMetricEventService,
            IJsonObjectSerializer jsonObjectSerializer, DateTimeZones dateTimeZones) : base(
            ticketMetricEventService, jsonObjectSerializer, dateTimeZones)
        {
        }

        public override ReportType ReportType => ReportType.SlaCourseSummary;

        public override IReportResult Process(Report report)
        {
            // MetricId, the period dates, the time zone and the assignee filter all come from the
            // report's request JSON.
            var parameters = _jsonObjectSerializer.Deserialize<Parameters>(report.RequestJson);

            // ToArray runs the lazy query once, so the four counts in CountStatisticsForGroup do
            // not run it again.
            var ticketMetrics = GetFilteredTickets(parameters).ToArray();

            var groupResult = CountStatisticsForGroup(ticketMetrics);

            // Items has no setter, so the collection initializer adds groupResult to the list
            // created by the constructor.
            return new SummaryMetricCourseResult
            {
                Items = { groupResult }
            };
        }
    }
}
