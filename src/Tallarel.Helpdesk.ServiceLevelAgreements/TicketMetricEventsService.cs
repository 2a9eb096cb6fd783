/*
 * Answers questions about ticket metric events through queries over the repository's GetAll. Most
 * methods build on GetEventsForTicketAndMetric, and the overrun checks reuse GetOverRunEvent.
 * Except for GetTicketMetrics, which materializes a list, the queries run only when the caller
 * enumerates them or asks for a single result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.ServiceLevelAgreements.Filters;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    /// <summary>
    /// Reads the metric events recorded for tickets: per ticket and metric, the overrun and the
    /// closing event, and which tickets and metrics have events at all.
    /// </summary>
    internal class TicketMetricEventsService : ITicketMetricEventService
    {
        private readonly ITicketMetricEventRepository _ticketMetricEventRepository;

        public TicketMetricEventsService(ITicketMetricEventRepository ticketMetricEventRepository)
        {
            _ticketMetricEventRepository = ticketMetricEventRepository;
        }

        /// <summary>
        /// The ticket and the metric are matched by Id, so detached instances with the right Ids
        /// work. Events with equal CreationDate have no defined order among themselves.
        /// </summary>
        public IOrderedQueryable<TicketMetricEvent> GetEventsForTicketAndMetric(Ticket ticket, Metric metric, bool asc = true)
        {
            var events = _ticketMetricEventRepository.GetAll()
                .Where(e => e.Ticket.Id == ticket.Id && e.Metric.Id == metric.Id);
            return asc ? events.OrderBy(e => e.CreationDate) : events.OrderByDescending(e => e.CreationDate);
        }

        /// <summary>
        /// A null metricId removes the metric condition, so all tickets that have any event are
        /// returned. Distinct lists each ticket once.
        /// </summary>
        public IQueryable<Ticket> GetMetricTickets(Guid? metricId)
        {
            return _ticketMetricEventRepository.GetAll()
                .Where(e => metricId == null || e.Metric.Id == metricId)
                .Select(e => e.Ticket)
                .Distinct();
        }

        /// <summary>
        /// The order is ascending, so this returns the earliest event that passes the overrun
        /// filter, or null if none does.
        /// </summary>
        public TicketMetricEvent GetOverRunEvent(Ticket ticket, Metric metric)
        {
            return GetEventsForTicketAndMetric(ticket, metric)
                .Where(new TicketMetricOverRunFilter().Filter)
                .FirstOrDefault();
        }

        /// <summary>
        /// ToList runs the query at once, unlike the other methods, which return deferred queries.
        /// </summary>
        public IList<Metric> GetTicketMetrics(Guid ticketId)
        {
            return _ticketMetricEventRepository.GetAll()
                .Where(e => e.Ticket.Id == ticketId)
                .Select(e => e.Metric)
                .Distinct()
                .ToList();
        }

        public bool HasTicketOverRunMetric(Ticket ticket, Metric metric)
        {
            return GetOverRunEvent(ticket, metric) != null;
        }

        /// <summary>
        /// The metric counts as closed if any of its events is a TicketMetricClosed, whatever the
        /// order of events and whether or not it overran.
        /// </summary>
        public bool IsTicketMetricClosed(Ticket ticket, Metric metric)
        {
            return GetEventsForTicketAndMetric(ticket, metric).Any(e => e.Type == TicketMetricEventType.TicketMetricClosed);
        }

        /// <summary>
        /// This gives the same answer as HasTicketOverRunMetric.
        /// </summary>
        public bool IsTicketMetricOverRun(Ticket ticket, Metric metric)
        {
            return HasTicketOverRunMetric(ticket, metric);
        }
    }
}
