/*
 * Links a metric event to the TicketCreatedEvent that caused it. The constructor assigns a new
 * Guid and the TicketCreated origin type, and keeps a reference to that event.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins
{
    public class TicketCreatedOrigin : TicketMetricEventOrigin
    {
        public TicketCreatedOrigin(TicketCreatedEvent ticketCreatedEvent)
        {
            Id = Guid.NewGuid();
            EventOriginType = TicketMetricEventOriginType.TicketCreated;
            TicketCreatedEvent = ticketCreatedEvent;
        }

        private TicketCreatedOrigin()
        {
        }

        public virtual TicketCreatedEvent TicketCreatedEvent { get; set; }
    }
}
