/*
 * Links a metric event to the TicketRequesterChangedEvent that caused it. The constructor assigns
 * a new Guid and the TicketRequesterChanged origin type, and keeps a reference to that event.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins
{
    public class TicketRequestorChangedOrigin : TicketMetricEventOrigin
    {
        public TicketRequestorChangedOrigin(TicketRequesterChangedEvent ticketRequesterChangedEvent)
        {
            Id = Guid.NewGuid();
            EventOriginType = TicketMetricEventOriginType.TicketRequesterChanged;
            TicketRequesterChangedEvent = ticketRequesterChangedEvent;
        }

        private TicketRequestorChangedOrigin()
        {
        }

        public virtual TicketRequesterChangedEvent TicketRequesterChangedEvent { get; set; }
    }
}
