/*
 * Builds per-metric SLA reports for a ticket from stored metric events. GetMetrics loads the
 * ticket's events from the repository and groups them by metric. For each group it asks the
 * summary builder for the current event, then assembles a TicketMetric from two sources: the raw
 * events give the start, end, cancel and overrun dates, and the summary event gives the overrun
 * time and status. The finished running interval comes from the calculator's running windows, cut
 * off at the closing event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator;
using Tallarel.Helpdesk.ServiceLevelAgreements.Filters;
using Tallarel.Helpdesk.ServiceLevelAgreements.TicketMetricEventSourcing;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    internal class TicketMetricService : ITicketMetricService
    {
        private readonly ITicketMetricCalculator _ticketMetricCalculator;
        private readonly ITicketMetricEventRepository _ticketMetricEventRepository;
        private readonly ITicketMetricSummaryBuilder _ticketMetricSummaryBuilder;

        public TicketMetricService(ITicketMetricEventRepository ticketMetricEventRepository, ITicketMetricCalculator ticketMetricCalculator,
            ITicketMetricSummaryBuilder ticketMetricSummaryBuilder)
        {
            _ticketMetricEventRepository = ticketMetricEventRepository;
            _ticketMetricCalculator = ticketMetricCalculator;
            _ticketMetricSummaryBuilder = ticketMetricSummaryBuilder;
        }

        public IEnumerable<TicketMetric> GetMetrics(Ticket ticket)
        {
            // ToList runs the repository query once, but the Select below is deferred, so
            // summaries are built again each time the result is enumerated.
            var grouping = _ticketMetricEventRepository.GetAll()
                .Where(me => me.Ticket.Id == ticket.Id)
                .GroupBy(me => me.Metric)
                .ToList();

            return grouping.Select(group =>
            {
                var finished = CheckIsMetricFinished(group);
                // The summary event is the metric's current event and may be null; it feeds the
                // overrun fallback, the overrun time and the status.
                var ticketMetricSummary = _ticketMetricSummaryBuilder.Build(ticket, group.Key, null);
                return MakeTicketMetric(ticket, group, finished, ticketMetricSummary.Event);
            });
        }

        private bool CheckIsMetricFinished(IEnumerable<TicketMetricEvent> group)
        {
            return group.Any(tme => tme.Type == TicketMetricEventType.TicketMetricClosed);
        }

        private DateTime? GetMetricCancelDate(IGrouping<Metric, TicketMetricEvent> group)
        {
            var filter = new MetricCanceledFilter(false).Filter.Compile();

            // The filter is applied to the whole group, and it must pass only when a canceled
            // event exists, because Last with a predicate throws when nothing matches.
            if (!filter(group))
            {
                return null;
            }

            // When several cancellations exist, ordering by creation date makes the latest one
            // win.
            var cancelEvent = group.OrderBy(tme => tme.CreationDate).Last(tme => tme.Type == TicketMetricEventType.TicketMetricCanceled);
            return cancelEvent.CreationDate;
        }

        private DateTime? GetMetricEndDate(IEnumerable<TicketMetricEvent> group)
        {
            // Returns null when there is no closed event, and SingleOrDefault throws if the group
            // holds more than one.
            var finishEvent = group.SingleOrDefault(tme => tme.Type == TicketMetricEventType.TicketMetricClosed);
            return finishEvent?.CreationDate;
        }

        private DateTime? GetMetricOverRunDate(IEnumerable<TicketMetricEvent> group, TicketMetricEvent metricEvent)
        {
            var overRunEvent = group.FirstOrDefault(new TicketMetricOverRunFilter().Filter.Compile());
            // An overrun event in the history takes priority, and the summary event's stored
            // OverRunDate is only a fallback, so the result is null when both are missing.
            return overRunEvent != null ? overRunEvent.CreationDate : metricEvent?.OverRunDate;
        }

        private TimeSpan GetMetricOverRunTime(TicketMetricEvent metricEvent)
        {
            if (metricEvent == null)
            {
                return TimeSpan.Zero;
            }

            // A stopped metric keeps its accumulated TransgressionTime. A running one adds the
            // time since the event: for example, 10 minutes stored plus an event created 5 minutes
            // ago gives 15 minutes.
            if (!metricEvent.IsRunning)
            {
                return metricEvent.TransgressionTime;
            }

            var passedTime = SystemTime.UtcNow - metricEvent.CreationDate;
            return metricEvent.TransgressionTime + passedTime;
        }

        private TicketMetricStatus GetMetricStatus(TicketMetricEvent metricEvent)
        {
            // Every in-progress event type maps to Active, and any type not listed here throws.
            switch (metricEvent.Type)
            {
                case TicketMetricEventType.TicketMetricStarted:
                case TicketMetricEventType.TicketMetricStopped:
                case TicketMetricEventType.TicketOverRunMetric:
                case TicketMetricEventType.TicketMetricEntered:
                case TicketMetricEventType.TicketMetricContinue:
                    return TicketMetricStatus.Active;
                case TicketMetricEventType.TicketMetricClosed:
                    return TicketMetricStatus.Closed;
                case TicketMetricEventType.TicketMetricCanceled:
                    return TicketMetricStatus.Canceled;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The group must contain at least one started event, since Min over an empty sequence
        /// throws; with restarts, the earliest start is used.
        /// </summary>
        private DateTime GetStartDate(IEnumerable<TicketMetricEvent> group) => group.Where(me => me.Type == TicketMetricEventType.TicketMetricStarted).Min(me => me.CreationDate);

        private TimeSpan? GetTicketMetricRunningTime(IGrouping<Metric, TicketMetricEvent> group, Ticket ticket)
        {
            var ticketMetricMetaData = _ticketMetricCalculator.CalculateActualTicketMetricMetaData(ticket, group.Key, null);
            // Only called for finished metrics, so a closed event exists and Value is safe here.
            var metricFinished = GetMetricEndDate(group).Value;
            var metricRunningTime = TimeSpan.Zero;

            // Windows are summed in start order and clipped at the finish. For example, windows
            // 9:00–10:00 and 11:00–open with a finish at 11:30 give 1h + 30m = 1h30m.
            foreach (var window in ticketMetricMetaData.MetricRunningWindows.OrderBy(w => w.StartTime))
            {
                // Because the windows are ordered, once one starts after the finish, no later
                // window can count.
                if (window.StartTime > metricFinished)
                {
                    break;
                }

                if (window.FinishTime == null || window.FinishTime.Value > metricFinished)
                {
                    metricRunningTime += metricFinished - window.StartTime;
                    break;
                }

                metricRunningTime += window.FinishTime.Value - window.StartTime;
            }

            return metricRunningTime;
        }

        private TicketMetric MakeTicketMetric(Ticket ticket, IGrouping<Metric, TicketMetricEvent> group, bool finished, TicketMetricEvent metricEvent)
        {
            return new TicketMetric
            {
                Metric = group.Key,
                Finished = finished,
                StartDate = GetStartDate(group),
                EndDate = finished ? GetMetricEndDate(group) : null,
                MetricOverRunDate = GetMetricOverRunDate(group, metricEvent),
                MetricCancelDate = GetMetricCancelDate(group),
                MetricOverRunTime = GetMetricOverRunTime(metricEvent),
                MetricFinishedInterval = finished ? GetTicketMetricRunningTime(group, ticket) : null,
                TicketMetricEvent = metricEvent,
                Status = GetMetricStatus(metricEvent)
            };
        }
    }
}
