/*
 * Turns the tickets tracked for one service level agreement metric into report rows for tickets
 * closed within a date range. GetFilteredTickets builds one DTO per matching ticket, holding its
 * ticket-close event and the metric's closed, over-run and canceled events.
 * CountStatisticsForGroup reduces an array of these DTOs to counts, a percentage and times in
 * minutes. The three predicates decide whether a DTO counts as closed on time, closed over-run, or
 * closed at all. CountAverageStatistics and CountSummaryStatistics then fold a list of per-group
 * items into an "average" row and a "sum" row.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.Filters;
using Tallarel.nVision.Web.DateAndTime;
using Tallarel.nVision.Web.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricsInClosedTicketsReport
{
    /// <summary>
    /// Holds the shared filtering and statistics steps for the closed-tickets metric report, built
    /// on the base report builder's event service, serializer and time-zone helper.
    /// </summary>
    internal abstract class MetricsInClosedTicketsReportBuilder : ServiceLevelAgreementReportBuilder<MetricsInClosedTicketsReportDto>
    {
        protected readonly IMetricRepository _metricRepository;
        /// <summary>
        /// Computes the closed and over-run durations of a ticket for a metric; only the two
        /// Calculate methods call it.
        /// </summary>
        protected readonly ITicketMetricTimeService _ticketMetricTimeService;

        protected MetricsInClosedTicketsReportBuilder(ITicketMetricEventService ticketMetricEventService,
            IJsonObjectSerializer jsonObjectSerializer, DateTimeZones dateTimeZones, ITicketMetricTimeService ticketMetricTimeService,
            IMetricRepository metricRepository) : base(ticketMetricEventService, jsonObjectSerializer, dateTimeZones)
        {
            _ticketMetricTimeService = ticketMetricTimeService;
            _metricRepository = metricRepository;
        }

        /// <summary>
        /// Matches a closed, over-run and not canceled metric; it drives both the over-run count
        /// and which tickets get over-run times.
        /// </summary>
        protected Func<MetricsInClosedTicketsReportDto, bool> ClosedAndOverRunMetricsPredicate
            => dto => dto.MetricClosed != null && dto.MetricOverRun != null && dto.MetricCanceled == null;

        /// <summary>
        /// Matches a metric closed on time and not canceled; CountClosedMetrics counts with it, so
        /// an over-run ticket is never counted here as well.
        /// </summary>
        protected Func<MetricsInClosedTicketsReportDto, bool> ClosedMetricNotOverRunPredicate
            => dto => dto.MetricClosed != null && dto.MetricOverRun == null && dto.MetricCanceled == null;

        /// <summary>
        /// Checks only MetricClosed, so canceled and over-run DTOs also contribute closed times.
        /// </summary>
        protected Func<MetricsInClosedTicketsReportDto, bool> ClosedMetricPredicate => dto => dto.MetricClosed != null;

        /// <summary>
        /// Lazy iterator: the service is called only when the result is enumerated, as with ToArray
        /// in CountStatisticsForGroup.
        /// </summary>
        protected IEnumerable<TimeSpan> CalculateTicketsClosedTimes(MetricsInClosedTicketsReportDto[] metricsInClosedAndCanceledTickets,
            Metric metric)
        {
            foreach (var metricsInClosedTicketsReportDto in metricsInClosedAndCanceledTickets.Where(ClosedMetricPredicate))
            {
                yield return _ticketMetricTimeService.CalculateTicketMetricClosedTime(metricsInClosedTicketsReportDto.Ticket, metric);
            }
        }

        protected IEnumerable<TimeSpan> CalculateTicketsOverRunTimes(MetricsInClosedTicketsReportDto[] metricsInClosedAndCanceledTickets
            , Metric metric)
        {
            foreach (var metricsInClosedTicketsReportDto in metricsInClosedAndCanceledTickets.Where(ClosedAndOverRunMetricsPredicate))
            {
                yield return _ticketMetricTimeService.CalculateTicketMetricClosedOverRunTime(metricsInClosedTicketsReportDto.Ticket, metric);
            }
        }

        /// <summary>
        /// Averages in milliseconds and returns minutes, for example 30 and 90 minutes give 60.0;
        /// an empty array gives null rather than dividing by zero.
        /// </summary>
        protected double? CountAverageMetricClosedTime(TimeSpan[] metricClosedTimes)
        {
            if (!metricClosedTimes.Any())
            {
                return null;
            }
            return TimeSpan.FromMilliseconds(metricClosedTimes.Select(t => t.TotalMilliseconds).Sum() / metricClosedTimes.Length).TotalMinutes;
        }

        protected double? CountAverageMetricOverRunTime(TimeSpan[] metricOverRunTimes)
        {
            if (!metricOverRunTimes.Any())
            {
                return null;
            }
            return TimeSpan.FromMilliseconds(metricOverRunTimes.Select(t => t.TotalMilliseconds).Sum() / metricOverRunTimes.Length).TotalMinutes;
        }

        /// <summary>
        /// Returns the share of on-time closures among all non-canceled closures, for example 3 on
        /// time and 1 over-run give 3 / 4 * 100 = 75; when both counts are 0 the result is null.
        /// </summary>
        protected float? CountAverageOverRunWithOutCanceledMetrics(int closedMetricCount, int closedOverRunMetrics)
        {
            int denominator = closedMetricCount + closedOverRunMetrics;
            return CountPercentage(closedMetricCount, denominator);
        }

        /// <summary>
        /// Builds the "average" row: counts are divided by the number of groups, while times are
        /// weighted by each group's count so large groups weigh more.
        /// </summary>
        protected MetricsInClosedTicketsItem CountAverageStatistics(List<MetricsInClosedTicketsItem> resultItems)
        {
            var groupCount = resultItems.Count;

            float closedMetricAverageCount = resultItems.Select(i => i.ClosedMetrics.ClosedCount).Sum() / groupCount;
            float overRunClosedMetricAverageCount =
                resultItems.Select(i => i.ClosedMetrics.OverRunCount).Sum() / groupCount;
            // Average over nullable floats skips null percentages and yields null when every group
            // has none.
            float? closedTicketWithOutCanceledPercentageAverage = resultItems.Select(i => i.ClosedMetricWithOutCanceledPercentage.Percentage).Average();

            // Weighted sum of over-run minutes, for example groups averaging 10 minutes over 2
            // tickets and 40 minutes over 1 give 20 + 40 = 60, which divided by 3 tickets gives
            // 20.
            var overRunWithAverage =
                resultItems.Where(i => i.MetricOverRunOverRunTime.AverageMinutes.HasValue)
                    .Select(i => i.MetricOverRunOverRunTime.AverageMinutes.Value * i.ClosedMetrics.OverRunCount)
                    .Sum();
            var overRunCloseCount = resultItems.Select(i => i.ClosedMetrics.OverRunCount).Sum();

            // Closed-time averages are weighted by on-time plus over-run counts, matching the DTOs
            // that carry a closed time unless canceled.
            var metricClosedWithAverage =
                resultItems.Where(i => i.MetricClosedTime.AverageMinutes.HasValue)
                    .Select(i => i.MetricClosedTime.AverageMinutes.Value * (i.ClosedMetrics.ClosedCount + i.ClosedMetrics.OverRunCount))
                    .Sum();
            var metricClosedAllCount = resultItems.Select(i => i.ClosedMetrics.ClosedCount + i.ClosedMetrics.OverRunCount).Sum();


            // A zero count yields 0 instead of null, so the average row always carries a number
            // for these two times.
            var metricOverRunTotalAverageMinutes = overRunCloseCount == 0 ? 0 : overRunWithAverage / overRunCloseCount;
            var metricClosedTotalAverageMinutes = metricClosedAllCount == 0 ? 0 : metricClosedWithAverage / metricClosedAllCount;

            return new MetricsInClosedTicketsItem(closedMetricAverageCount, overRunClosedMetricAverageCount,
                closedTicketWithOutCanceledPercentageAverage, metricOverRunTotalAverageMinutes, null, null,
                metricClosedTotalAverageMinutes)
            { Identifier = "average" };
        }

        protected int CountClosedAndOverRunMetrics(MetricsInClosedTicketsReportDto[] metricsInClosedAndCanceledTickets)
        {
            return metricsInClosedAndCanceledTickets.Count(ClosedAndOverRunMetricsPredicate);
        }

        protected int CountClosedMetrics(MetricsInClosedTicketsReportDto[] metricsInClosedAndCanceledTickets)
        {
            return metricsInClosedAndCanceledTickets.Count(ClosedMetricNotOverRunPredicate);
        }

        /// <summary>
        /// Longest over-run in minutes, or null when no ticket over-ran.
        /// </summary>
        protected double? CountMaximalMetricOverRunTime(TimeSpan[] metricOverRunTimes)
        {
            if (!metricOverRunTimes.Any())
            {
                return null;
            }
            return metricOverRunTimes.Max().TotalMinutes;
        }

        /// <summary>
        /// An empty group returns a default item so callers still get a row for it.
        /// </summary>
        protected MetricsInClosedTicketsItem CountStatisticsForGroup(MetricsInClosedTicketsReportDto[] ticketsGroup, Metric metric)
        {
            if (!ticketsGroup.Any())
            {
                return new MetricsInClosedTicketsItem();
            }

            var closedMetricsCount = CountClosedMetrics(ticketsGroup);
            var closedAndOverRunMetricsCount = CountClosedAndOverRunMetrics(ticketsGroup);
            var avgOverRunWithOutCanceled = CountAverageOverRunWithOutCanceledMetrics(closedMetricsCount, closedAndOverRunMetricsCount);
            // Materialised once so the same durations feed the average, maximum and total without
            // calling the time service again.
            var overRunMetricTimes = CalculateTicketsOverRunTimes(ticketsGroup, metric).ToArray();
            var metricClosedTimes = CalculateTicketsClosedTimes(ticketsGroup, metric).ToArray();

            var avgMetricOverRunTime = CountAverageMetricOverRunTime(overRunMetricTimes);
            var maxMetricOverRunTime = CountMaximalMetricOverRunTime(overRunMetricTimes);
            var totalMetricOverRunTime = CountTotalMetricOverRunTime(overRunMetricTimes);
            var avgMetricClosedTime = CountAverageMetricClosedTime(metricClosedTimes);

            return new MetricsInClosedTicketsItem(closedMetricsCount, closedAndOverRunMetricsCount, avgOverRunWithOutCanceled, avgMetricOverRunTime, maxMetricOverRunTime, totalMetricOverRunTime, avgMetricClosedTime);
        }

        /// <summary>
        /// Builds the "sum" row by adding per-group counts and total over-run minutes; the
        /// percentage and the other times are left null.
        /// </summary>
        protected MetricsInClosedTicketsItem CountSummaryStatistics(List<MetricsInClosedTicketsItem> resultItems)
        {
            float closedMetricSummaryCount = resultItems.Select(i => i.ClosedMetrics.ClosedCount).Sum();
            float overRunClosedMetricSummaryCount = resultItems.Select(i => i.ClosedMetrics.OverRunCount).Sum();
            float? closedTicketAverageWithoutCanceledMetricPercentage = null;

            // Despite the variable name, this sums each group's total over-run minutes, skipping
            // groups with none.
            var overRunclosedTicketCount =
                resultItems.Where(i => i.MetricOverRunOverRunTime.TotalMinutes.HasValue)
                    .Select(i => i.MetricOverRunOverRunTime.TotalMinutes.Value)
                    .Sum();

            return new MetricsInClosedTicketsItem(closedMetricSummaryCount, overRunClosedMetricSummaryCount, closedTicketAverageWithoutCanceledMetricPercentage, null, null, overRunclosedTicketCount, null) { Identifier = "sum" };
        }

        /// <summary>
        /// Sum of all over-run durations in minutes, or null for an empty array.
        /// </summary>
        protected double? CountTotalMetricOverRunTime(TimeSpan[] metricOverRunTimes)
        {
            if (!metricOverRunTimes.Any())
            {
                return null;
            }
            return TimeSpan.FromMilliseconds(metricOverRunTimes.Select(t => t.TotalMilliseconds).Sum()).TotalMinutes;
        }

        protected override IEnumerable<MetricsInClosedTicketsReportDto> GetFilteredTickets(
            Parameters parameters)
        {
            // Throws ArgumentException<Parameters> when no metric is given, since every predicate
            // below is keyed by the metric id.
            Require.IsTrue<ArgumentException<Parameters>>(parameters.MetricId.HasValue, () => new ArgumentException<Parameters>("MetricId is required!"));

            var metricId = parameters.MetricId.Value;

            // ToList fetches the metric's tickets once, before the deferred query below runs over
            // them.
            var tickets = _ticketMetricEventService.GetMetricTickets(metricId).ToList();

            // Both range bounds are converted from the report's time zone to UTC before
            // IsDateInRange compares them with event creation dates.
            DateTime startDateUtc = _dateTimeZones.ConvertToUTC(parameters.StartDate, parameters.TimeZoneInfo);
            DateTime endDateUtc = _dateTimeZones.ConvertToUTC(parameters.EndDate, parameters.TimeZoneInfo);

            var assigneeFilter = GetAssigneeFilter(parameters);

            // Compiled once here instead of per ticket inside the query.
            var metricCanceledFilter = new MetricCanceledFilter(false).Filter.Compile();

            // The query is deferred; Single throws during enumeration if a ticket has no events
            // for the metric or its events group under more than one Metric key. The canceled
            // event is taken only when the compiled filter accepts the group, and realClosed falls
            // back to the newest metric event when no closed event exists.
            return
                (from ticket in tickets
                    where assigneeFilter(ticket)
                    let ticketClosedEvent = ticket.Events.FirstOrDefault(TicketClosedPredicate())
                    where IsDateInRange(ticketClosedEvent?.CreationDate, startDateUtc, endDateUtc)
                    let overRunEvent = ticket.MetricEvents.FirstOrDefault(MetricOverRunEventPredicate(metricId))
                    let closedEvent = ticket.MetricEvents.FirstOrDefault(MetricClosedEventPredicate(metricId))
                    let ticketMetricEvents = ticket.MetricEvents.Where(tme => tme.Metric.Id == parameters.MetricId)
                        .GroupBy(tme => tme.Metric)
                        .Single()
                    let canceledEvent = metricCanceledFilter(ticketMetricEvents)
                        ? ticket.MetricEvents.LastOrDefault(MetricCanceledEventPredicate(metricId))
                        : null
                    let realClosed = closedEvent ?? ticketMetricEvents.OrderByDescending(e => e.CreationDate).FirstOrDefault()
                    select new MetricsInClosedTicketsReportDto
                    {
                        // MetricClosed becomes null when realClosed is an over-run event, so such
                        // a ticket fails all three closed predicates.
                        Ticket = ticket,
                        TicketClosed = ticketClosedEvent,
                        MetricCanceled = canceledEvent,
                        MetricClosed = realClosed.Type == TicketMetricEventType.TicketOverRunMetric ? null : realClosed,
                        MetricOverRun = overRunEvent,
                    });
        }

        /// <summary>
        /// Returns null for a zero denominator, so empty groups show no percentage rather than 0.
        /// </summary>
        private float? CountPercentage(int numerator, int denominator)
        {
            if (denominator == 0)
            {
                return null;
            }
            // The float cast avoids integer division, for example 1 and 3 give 33.33 rather than
            // 0.
            return ((float)numerator / denominator) * 100;
        }

        /// <summary>
        /// Recognises the ticket's closing as a status change whose new status is Closed; the first
        /// such event sets the date checked against the range.
        /// </summary>
        private Func<TicketEvent, bool> TicketClosedPredicate()
        {
            return e => e is TicketStatusChangedEvent && ((TicketStatusChangedEvent)e).NewStatus == TicketStatus.Closed;
        }
    }
}
