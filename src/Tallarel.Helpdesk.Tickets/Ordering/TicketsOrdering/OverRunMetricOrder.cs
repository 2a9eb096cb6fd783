/*
 * Sorts tickets by their metric events using four keys in turn. Tickets with any metric event come
 * first, then those with a running main over-run event, then those with any main over-run event.
 * The last key is the earliest over-run date among the ticket's main over-run events.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketsOrdering
{
    public class OverRunMetricOrder : IOrder<Ticket>
    {
        private readonly bool _asc;

        public OverRunMetricOrder(bool asc)
        {
            _asc = asc;
        }

        public IOrderedQueryable<Ticket> Order(IQueryable<Ticket> tickets)
        {
            if (_asc)
            {
                // Ascending, an undated event counts as DateTime.MaxValue, so it affects the
                // minimum only when every main event is undated. For example, dates {Mar 3, none}
                // give Mar 3.
                return tickets.OrderBy(ticket => ticket.MetricEvents.Any() ? 0 : 1)
                    .ThenBy(ticket =>
                        ticket.MetricEvents.Any(e => e.IsTicketMainOverRunEvent && e.IsRunning) ? 0 : 1)
                    .ThenBy(ticket => ticket.MetricEvents.Any(e => e.IsTicketMainOverRunEvent) ? 0 : 1)
                    .ThenBy(ticket =>
                        ticket.MetricEvents.Where(e => e.IsTicketMainOverRunEvent)
                            .Min(e => e.OverRunDate.HasValue ? e.OverRunDate.Value : (DateTime?)DateTime.MaxValue));
            }

            // Descending, an undated event counts as DateTime.MinValue, so a single undated main
            // event makes the minimum MinValue and sinks the ticket to the end of its group.
            return tickets.OrderBy(ticket => ticket.MetricEvents.Any() ? 0 : 1)
                .ThenBy(ticket =>
                    ticket.MetricEvents.Any(e => e.IsTicketMainOverRunEvent && e.IsRunning) ? 0 : 1)
                .ThenBy(ticket => ticket.MetricEvents.Any(e => e.IsTicketMainOverRunEvent) ? 0 : 1)
                .ThenByDescending(ticket =>
                    ticket.MetricEvents.Where(e => e.IsTicketMainOverRunEvent)
                        .Min(e => e.OverRunDate.HasValue ? e.OverRunDate.Value : (DateTime?)DateTime.MinValue));
        }
    }
}
