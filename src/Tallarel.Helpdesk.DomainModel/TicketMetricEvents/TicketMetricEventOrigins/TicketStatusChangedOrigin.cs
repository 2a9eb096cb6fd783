/*
 * Links a metric event to the TicketStatusChangedEvent that caused it, with a new Guid and the
 * TicketStatusChanged origin type. IsSuspended checks whether that change moved the ticket into
 * one of four statuses.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins
{
    public class TicketStatusChangedOrigin : TicketMetricEventOrigin
    {
        public TicketStatusChangedOrigin(TicketStatusChangedEvent ticketStatusChangedEvent)
        {
            Id = Guid.NewGuid();
            EventOriginType = TicketMetricEventOriginType.TicketStatusChanged;
            TicketStatusChangedEvent = ticketStatusChangedEvent;
        }

        private TicketStatusChangedOrigin()
        {
        }

        public virtual TicketStatusChangedEvent TicketStatusChangedEvent { get; set; }

        /// <summary>
        /// Returns true when the event's NewStatus is Suspended, Solved, InApproval or
        /// WaitingForResponse. A null NewStatus is compared as the enum's default value, and a null
        /// TicketStatusChangedEvent throws.
        /// </summary>
        public bool IsSuspended()
        {
            return TicketStatusChangedEvent.NewStatus.GetValueOrDefault() == TicketStatus.Suspended ||
                TicketStatusChangedEvent.NewStatus.GetValueOrDefault() == TicketStatus.Solved ||
                TicketStatusChangedEvent.NewStatus.GetValueOrDefault() == TicketStatus.InApproval ||
                TicketStatusChangedEvent.NewStatus.GetValueOrDefault() == TicketStatus.WaitingForResponse;
        }
    }
}
