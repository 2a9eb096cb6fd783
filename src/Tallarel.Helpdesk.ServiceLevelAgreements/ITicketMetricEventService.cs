/*
 * Queries over ticket metric events: events for a ticket and metric, tickets for a metric, a
 * ticket's metrics, and overrun and closed checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    public interface ITicketMetricEventService
    {
        /// <summary>
        /// Ordered by the service; asc picks ascending or descending order and defaults to
        /// ascending.
        /// </summary>
        IOrderedQueryable<TicketMetricEvent> GetEventsForTicketAndMetric(Ticket ticket, Metric metric, bool asc = true);

        IQueryable<Ticket> GetMetricTickets(Guid? metricId);

        TicketMetricEvent GetOverRunEvent(Ticket ticket, Metric metric);

        IList<Metric> GetTicketMetrics(Guid ticketId);

        bool HasTicketOverRunMetric(Ticket ticket, Metric metric);

        bool IsTicketMetricClosed(Ticket ticket, Metric metric);

        bool IsTicketMetricOverRun(Ticket ticket, Metric metric);
    }
}
