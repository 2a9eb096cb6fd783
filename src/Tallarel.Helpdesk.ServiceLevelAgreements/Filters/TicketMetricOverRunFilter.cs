/*
 * Supplies an expression-tree predicate that keeps only ticket metric events whose type is the
 * overrun event type.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Filters
{
    /// <summary>
    /// Keeps only overrun events.
    /// </summary>
    public class TicketMetricOverRunFilter : IFilter<TicketMetricEvent>
    {
        /// <summary>
        /// Every other event type fails this single equality test.
        /// </summary>
        public Expression<Func<TicketMetricEvent, bool>> Filter => tme => tme.Type == TicketMetricEventType.TicketOverRunMetric;
    }
}
