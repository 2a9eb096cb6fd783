/*
 * Calculates elapsed and overrun time for one ticket metric from the ticket's own in-memory event
 * list, sorted by creation date. Each public method returns zero when the events it needs are
 * missing. The closed-time methods sum the gaps that follow events flagged as running, while the
 * live overrun method reads the latest event's stored transgression time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    public class TicketMetricTimeService : ITicketMetricTimeService
    {
        public TimeSpan CalculateTicketMetricClosedOverRunTime(Ticket ticket, Metric metric)
        {
            var ticketMetricEvents = GetMetricEvents(ticket, metric).ToArray();

            if (!ticketMetricEvents.Any())
            {
                return TimeSpan.Zero;
            }

            // SingleOrDefault throws if more than one overrun event exists for this metric.
            var startTicketMetricEvent = ticketMetricEvents.SingleOrDefault(e => e.Type == TicketMetricEventType.TicketOverRunMetric);

            if (startTicketMetricEvent == null)
            {
                return TimeSpan.Zero;
            }

            var finishTicketMetricEvent = ticketMetricEvents.SingleOrDefault(e => e.Type == TicketMetricEventType.TicketMetricClosed);

            if (finishTicketMetricEvent == null)
            {
                return TimeSpan.Zero;
            }

            // IndexOf finds the overrun event's position, so only the intervals from that event
            // onward count toward overrun time.
            var eventIndex = Array.IndexOf(ticketMetricEvents, startTicketMetricEvent);
            var events = ticketMetricEvents.Skip(eventIndex);
            return CalculateMetricActiveTime(events);
        }

        public TimeSpan CalculateTicketMetricClosedTime(Ticket ticket, Metric metric)
        {
            var ticketMetricEvents = GetMetricEvents(ticket, metric).ToArray();

            if (!ticketMetricEvents.Any())
            {
                return TimeSpan.Zero;
            }

            var finishTicketMetricEvent = ticketMetricEvents.SingleOrDefault(e => e.Type == TicketMetricEventType.TicketMetricClosed);

            if (finishTicketMetricEvent == null)
            {
                return TimeSpan.Zero;
            }

            // Counts every running interval from the first event to the last, which is the closing
            // event when it is also the latest.
            return CalculateMetricActiveTime(ticketMetricEvents);
        }

        public TimeSpan CalculateTicketMetricOveRunTime(Ticket ticket, Metric metric)
        {
            var ticketMetricEvents = GetMetricEvents(ticket, metric).ToArray();

            if (!ticketMetricEvents.Any())
            {
                return TimeSpan.Zero;
            }

            var startTicketMetricEvent = ticketMetricEvents.SingleOrDefault(e => e.Type == TicketMetricEventType.TicketOverRunMetric);

            if (startTicketMetricEvent == null)
            {
                return TimeSpan.Zero;
            }

            // The latest event by creation date carries the accumulated transgression; while it is
            // running, the time since it was created is added on top.
            var finishTicketMetricEvent = ticketMetricEvents.Last();
            var resultTime = finishTicketMetricEvent.TransgressionTime;

            if (finishTicketMetricEvent.IsRunning)
            {
                resultTime += SystemTime.UtcNow - finishTicketMetricEvent.CreationDate;
            }

            return resultTime;
        }

        /// <summary>
        /// The input must not be empty, because First would be null; every caller checks this
        /// first. The final event never contributes any time.
        /// </summary>
        private TimeSpan CalculateMetricActiveTime(IEnumerable<TicketMetricEvent> ticketMetricEvents)
        {
            var resultTime = TimeSpan.Zero;
            var metricEventsList = new LinkedList<TicketMetricEvent>(ticketMetricEvents);
            var currentEventNode = metricEventsList.First;

            while (currentEventNode.Next != null)
            {
                // Only the gap after an event flagged as running counts. For example, Started
                // (running) at 9:00, Stopped at 9:40, Continue (running) at 10:00 and Closed at
                // 10:15 give 40m + 15m = 55m.
                if (currentEventNode.Value.IsRunning)
                {
                    var intervalTiming = currentEventNode.Next.Value.CreationDate - currentEventNode.Value.CreationDate;
                    resultTime += intervalTiming;
                }

                currentEventNode = currentEventNode.Next;
            }

            return resultTime;
        }

        private IEnumerable<TicketMetricEvent> GetMetricEvents(Ticket ticket, Metric metric)
        {
            // OrderBy is stable, so events with equal creation dates keep their order from the
            // ticket's collection.
            var metricEvents = ticket.MetricEvents
                .Where(tme => tme.Metric.Id == metric.Id)
                .OrderBy(tme => tme.CreationDate);

            return metricEvents;
        }
    }
}
