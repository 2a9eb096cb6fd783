/*
 * A domain event for a removed ticket, keeping its Guid id, its integer display id and the origin;
 * unlike most events here, it has no protected parameterless constructor.
 */
namespace Tallarel.Helpdesk.Tickets.DomainEvents
{
    using System;
    using Tallarel.Helpdesk.DomainModel.DomainEvents;
    using Tallarel.HelpDesk.Domain.Model.EventBus;

    public class TicketRemoved : IDomainEvent
    {
        public TicketRemoved(Guid id, int displayId, OriginSnapshot origin)
        {
            this.Id = id;
            this.Origin = origin;
            this.DisplayId = displayId;
        }

        public int DisplayId { get; private set; }

        public Guid Id { get; private set; }

        public OriginSnapshot Origin { get; private set; }
    }
}
