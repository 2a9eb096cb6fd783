/*
 * Links a metric event to the TicketCategoryChangedEvent that caused it. The constructor assigns a
 * new Guid and the TicketCategoryChanged origin type, and keeps a reference to that event.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins
{
    public class TicketCategoryChangedOrigin : TicketMetricEventOrigin
    {
        public TicketCategoryChangedOrigin(TicketCategoryChangedEvent ticketCategoryChangedEvent)
        {
            Id = Guid.NewGuid();
            EventOriginType = TicketMetricEventOriginType.TicketCategoryChanged;
            TicketCategoryChangedEvent = ticketCategoryChangedEvent;
        }

        private TicketCategoryChangedOrigin()
        {
        }

        public virtual TicketCategoryChangedEvent TicketCategoryChangedEvent { get; set; }
    }
}
