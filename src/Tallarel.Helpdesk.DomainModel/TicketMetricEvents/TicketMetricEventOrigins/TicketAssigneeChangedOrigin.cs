/*
 * Links a metric event to the TicketAssigneeChangedEvent that caused it. The constructor assigns a
 * new Guid and the TicketAssigneeChanged origin type, and keeps a reference to that event.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins
{
    public class TicketAssigneeChangedOrigin : TicketMetricEventOrigin
    {
        public TicketAssigneeChangedOrigin(TicketAssigneeChangedEvent ticketAssigneeChangedEvent)
        {
            Id = Guid.NewGuid();
            EventOriginType = TicketMetricEventOriginType.TicketAssigneeChanged;
            TicketAssigneeChangedEvent = ticketAssigneeChangedEvent;
        }

        private TicketAssigneeChangedOrigin()
        {
        }

        public virtual TicketAssigneeChangedEvent TicketAssigneeChangedEvent { get; set; }
    }
}
