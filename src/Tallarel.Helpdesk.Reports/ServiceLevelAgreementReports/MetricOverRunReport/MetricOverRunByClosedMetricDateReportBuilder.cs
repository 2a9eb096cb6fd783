/*
 * Builds the metric over-run report for tickets whose closing date falls in the report range.
 * Starting from the tickets of the chosen metric, it keeps a ticket only if it has an over-run
 * event for that metric, passes the assignee filter, has that metric not canceled, has a metric
 * closed event, and has its latest Closed status change inside the range. The two overrides supply
 * ticket selection and result ordering to MetricOverRunReportBuilder.
 */
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.Filters;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.nVision.Web.DateAndTime;

namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricOverRunReport;

internal class MetricOverRunByClosedMetricDateReportBuilder : MetricOverRunReportBuilder
{
    private readonly ITicketMetricEventRepository _ticketMetricEventRepository;

    public MetricOverRunByClosedMetricDateReportBuilder(ITicketMetricEventService ticketMetricEventService,
        ITicketMetricEventRepository ticketMetricEventRepository,
        IJsonObjectSerializer jsonObjectSerializer,
        IMetricRepository metricRepository,
        DateTimeZones dateTimeZones)
        : base(ticketMetricEventService, jsonObjectSerializer, metricRepository, dateTimeZones)
    {
        _ticketMetricEventRepository = ticketMetricEventRepository;
    }

    public override ReportType ReportType => ReportType.SlaMetricOverRunByMetricClosedDate;

    protected override IEnumerable<MetricDto> GetFilteredTickets(Parameters parameters)
    {
        var filteredTickets = _ticketMetricEventService.GetMetricTickets(parameters.MetricId).ToList();

        // Both bounds are converted from the report's time zone to UTC before being compared with
        // event CreationDate values further down. The range is inclusive at both ends.
        var startDateUtc = _dateTimeZones.ConvertToUTC(parameters.StartDate, parameters.TimeZoneInfo);
        var endDateUtc = _dateTimeZones.ConvertToUTC(parameters.EndDate, parameters.TimeZoneInfo);

        var assigneeFilter = GetAssigneeFilter(parameters);
        // Passing negation: true inverts the canceled filter, so only metric event groups that are
        // not canceled pass. It is compiled once here and reused for every ticket.
        var metricNotCanceledFilter = new MetricCanceledFilter(negation: true).Filter.Compile();

        // MetricId!.Value throws if no metric is set. Single throws if a ticket has more than one
        // over-run event for the metric, while the earlier Any guarantees there is at least one.
        var results = filteredTickets
            .Where(ticket => ticket.MetricEvents.Any(MetricOverRunEventPredicate(parameters.MetricId!.Value)))
            .Where(ticket => assigneeFilter(ticket))
            .Select(ticket => new
            {
                ticket,
                metricEvent = ticket.MetricEvents.Single(MetricOverRunEventPredicate(parameters.MetricId!.Value))
            })
            .Select(c => new
            {
                ticket = c.ticket,
                metricEvent = c.metricEvent,
                ticketMetricEvents = c.ticket.MetricEvents
                    .Where(tme => tme.Metric.Id == parameters.MetricId)
                    .GroupBy(tme => tme.Metric)
                    .Single()
            })
            //filter value for metric not canceled
            .Where(c => metricNotCanceledFilter(c.ticketMetricEvents))
            //check if metric closed event occured
            .Where(c => c.ticket.MetricEvents.Any(MetricClosedEventPredicate(parameters.MetricId.Value)))
            //get closed events
            .Select(c => new
            {
                c.ticket,
                c.metricEvent,
                c.ticketMetricEvents,
                ticketClosedEvent = c.ticket.Events
                    .OfType<TicketStatusChangedEvent>()
                    .Where(e => e.NewStatus == TicketStatus.Closed)
                    .OrderByDescending(e => e.CreationDate)
                    .FirstOrDefault()
            })
            //filter tickets close inside report date range
            .Where(c => c.ticketClosedEvent != null)
            .Where(c => c.ticketClosedEvent.CreationDate >= startDateUtc && c.ticketClosedEvent.CreationDate <= endDateUtc)
            .Select(c => new MetricDto
            {
                Ticket = c.ticket
            });
        // The query is deferred, so every filter runs again each time the result is enumerated.
        // Only Ticket is set on each MetricDto.
        return results;
    }

    protected override void SortResult(MetricOverRunResult result)
    {
        // Sorts in place, ascending, so the earliest-closed ticket comes first. An item without
        // TicketClosedDate makes .Value throw.
        result.Items.Sort((x, y) =>
            x.TicketClosedDate!.Value.CompareTo(y.TicketClosedDate!.Value));
    }
}
