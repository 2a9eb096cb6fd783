/*
 * Links a metric event to the TicketDeletedEvent that caused it. The constructor assigns a new
 * Guid and the TicketDeleted origin type; the event property is not virtual.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins
{
    public class TicketDeletedOrigin : TicketMetricEventOrigin
    {
        public TicketDeletedOrigin(TicketDeletedEvent ticketDeletedEvent)
        {
            Id = Guid.NewGuid();
            EventOriginType = TicketMetricEventOriginType.TicketDeleted;
            TicketDeletedEvent = ticketDeletedEvent;
        }

        private TicketDeletedOrigin()
        {
        }

        public TicketDeletedEvent TicketDeletedEvent { get; set; }
    }
}
