/*
 * A domain event for a ticket status transition, carrying the old and new TicketStatus, the ticket
 * id, the origin and the id of the related TicketStatusChangedEvent.
 */
namespace Tallarel.Helpdesk.Tickets.DomainEvents
{
    using System;
    using Tallarel.Helpdesk.DomainModel.DomainEvents;
    using Tallarel.Helpdesk.DomainModel.TicketEvents;
    using Tallarel.Helpdesk.DomainModel.Tickets;
    using Tallarel.HelpDesk.Domain.Model.EventBus;

    public class TicketStatusChanged : IDomainEvent
    {
        public TicketStatusChanged(Guid ticketId, OriginSnapshot origin, TicketStatus newStatus, TicketStatus oldStatus, TicketStatusChangedEvent ticketStatusChangedEvent)
        {
            this.TicketId = ticketId;
            this.NewStatus = newStatus;
            this.OldStatus = oldStatus;
            this.TicketStatusChangedEventId = ticketStatusChangedEvent.Id;
            this.Origin = origin;
        }

        /// <summary>
        /// This constructor can be called only from derived types, which can then set every
        /// property through the protected setters except TicketId, whose setter is private.
        /// </summary>
        protected TicketStatusChanged()
        {
        }

        public TicketStatus NewStatus { get; protected set; }

        public TicketStatus OldStatus { get; protected set; }

        public OriginSnapshot Origin { get; protected set; }

        public Guid TicketId { get; private set; }

        public Guid TicketStatusChangedEventId { get; protected set; }
    }
}
