/*
 * Builds the rows of the over-run report for one metric. It keeps tickets whose over-run event for
 * that metric was created inside the requested date range, after the start and end dates are
 * converted to UTC using the request's time zone. Tickets must also pass the assignee filter and
 * the not-canceled metric filter. The base class sets parameters.MetricId before each call to
 * GetFilteredTickets and calls SortResult once all metrics are collected; here the rows are
 * ordered by over-run date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.Filters;
using Tallarel.nVision.Web.DateAndTime;

namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricOverRunReport
{
    internal class MetricOverRunByOverRunDateReportBuilder : MetricOverRunReportBuilder
    {
        public MetricOverRunByOverRunDateReportBuilder(ITicketMetricEventService ticketMetricEventService, IJsonObjectSerializer jsonObjectSerializer, IMetricRepository metricRepository, DateTimeZones dateTimeZones)
            : base(ticketMetricEventService, jsonObjectSerializer, metricRepository, dateTimeZones) {}

        public override ReportType ReportType { get { return ReportType.SlaMetricOverRunByOverRunDate; } }

        protected override IEnumerable<MetricDto> GetFilteredTickets(Parameters parameters)
        {
            // MetricId.Value throws when no metric is set, so this relies on Process assigning one
            // first.
            var tickets = _ticketMetricEventService.GetMetricTickets(parameters.MetricId.Value).ToList();
            // Both bounds are inclusive in the query below, so an event created exactly at the
            // converted end instant is kept.
            var startDateUtc = _dateTimeZones.ConvertToUTC(parameters.StartDate, parameters.TimeZoneInfo);
            var endDateUtc = _dateTimeZones.ConvertToUTC(parameters.EndDate, parameters.TimeZoneInfo);
            var assigneeFilter = GetAssigneeFilter(parameters);
            var metricNotCanceledFilter = new MetricCanceledFilter(true).Filter.Compile();

            // The query is deferred and runs only when Process enumerates it.
            // GroupBy(...).Single() expects the ticket's events for this metric to form exactly
            // one group. The later Single over the over-run predicate expects exactly one matching
            // event per ticket, and throws otherwise.
            var toReturn =
                from ticket in tickets
                                                    where ticket.MetricEvents.Any(MetricOverRunEventPredicate(parameters.MetricId.Value))
                                                    where assigneeFilter(ticket)
                                                    let ticketMetricEvents =
                                                        (from tme in ticket.MetricEvents
                            where tme.Metric.Id == parameters.MetricId
                                                         select tme)

                                                            .GroupBy(tme => tme.Metric)
                .Single()
                                                    where metricNotCanceledFilter(ticketMetricEvents)
                                                    let overRunEvent = ticket.MetricEvents.Single(MetricOverRunEventPredicate(parameters.MetricId.Value))
                                                    let eventCreationDate = overRunEvent.CreationDate
                                                    where eventCreationDate >= startDateUtc && eventCreationDate <= endDateUtc
                                                    select new MetricDto
                                                    {
                                                        // Only Ticket is filled; Process reads every other
                                                        // value from Ticket.MetricEvents and Ticket.Events.
                                                        Ticket = ticket,
                                                    };

            return toReturn;
        }

        protected override void SortResult(MetricOverRunResult result)
        {
            // Orders ascending by OverRunDate, so the earliest over-run comes first; List.Sort is
            // not stable for equal dates.
            result.Items.Sort((x, y) => x.OverRunDate.CompareTo(y.OverRunDate));
        }
    }
}
