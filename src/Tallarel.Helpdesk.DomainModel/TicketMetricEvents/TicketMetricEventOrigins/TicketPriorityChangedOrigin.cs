/*
 * Links a metric event to the TicketPriorityChangedEvent that caused it. The constructor assigns a
 * new Guid and the TicketPriorityChanged origin type, and keeps a reference to that event.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins
{
    public class TicketPriorityChangedOrigin : TicketMetricEventOrigin
    {
        public TicketPriorityChangedOrigin(TicketPriorityChangedEvent ticketPriorityChangedEvent)
        {
            Id = Guid.NewGuid();
            EventOriginType = TicketMetricEventOriginType.TicketPriorityChanged;
            TicketPriorityChangedEvent = ticketPriorityChangedEvent;
        }

        private TicketPriorityChangedOrigin()
        {
        }

        public virtual TicketPriorityChangedEvent TicketPriorityChangedEvent { get; set; }
    }
}
