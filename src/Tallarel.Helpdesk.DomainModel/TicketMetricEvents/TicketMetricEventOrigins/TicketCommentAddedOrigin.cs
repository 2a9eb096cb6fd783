/*
 * Links a metric event to the TicketCommentAddedEvent that caused it. The constructor assigns a
 * new Guid and the TicketCommentAdded origin type; unlike most origins here, the event property is
 * not virtual.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins
{
    public class TicketCommentAddedOrigin : TicketMetricEventOrigin
    {
        public TicketCommentAddedOrigin(TicketCommentAddedEvent ticketCommentAddedEvent)
        {
            Id = Guid.NewGuid();
            EventOriginType = TicketMetricEventOriginType.TicketCommentAdded;
            TicketCommentAddedEvent = ticketCommentAddedEvent;
        }

        private TicketCommentAddedOrigin()
        {
        }

        public TicketCommentAddedEvent TicketCommentAddedEvent { get; set; }
    }
}
