/*
 * A domain event saying a session started for a ticket, holding just the ticket id and the origin
 * of the start.
 */
namespace Tallarel.Helpdesk.Tickets.DomainEvents
{
    using System;
    using Tallarel.Helpdesk.DomainModel.DomainEvents;
    using Tallarel.HelpDesk.Domain.Model.EventBus;

    public class TicketVncSessionStarted : IDomainEvent
    {
        public TicketVncSessionStarted(Guid ticketId, OriginSnapshot origin)
        {
            this.TicketId = ticketId;
            this.Origin = origin;
        }

        public OriginSnapshot Origin { get; private set; }

        public Guid TicketId { get; private set; }
    }
}
