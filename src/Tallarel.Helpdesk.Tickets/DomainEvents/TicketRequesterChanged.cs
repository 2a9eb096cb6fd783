/*
 * A domain event for a change of a ticket's requester, carrying the ticket id, the origin, the new
 * and old requester ids and the id of the related TicketRequesterChangedEvent.
 */
namespace Tallarel.Helpdesk.Tickets.DomainEvents
{
    using System;
    using Tallarel.Helpdesk.DomainModel.DomainEvents;
    using Tallarel.Helpdesk.DomainModel.TicketEvents;
    using Tallarel.HelpDesk.Domain.Model.EventBus;

    public class TicketRequesterChanged : IDomainEvent
    {
        public TicketRequesterChanged(OriginSnapshot origin, Guid ticketId, int newRequesterId, int? oldRequesterId, TicketRequesterChangedEvent ticketRequesterChangedEvent)
        {
            this.TicketId = ticketId;
            this.NewRequesterId = newRequesterId;
            this.OldRequesterId = oldRequesterId;
            this.TicketRequesterChangedEventId = ticketRequesterChangedEvent.Id;
            this.Origin = origin;
        }

        protected TicketRequesterChanged()
        {
        }

        public int NewRequesterId { get; private set; }

        /// <summary>
        /// This id is nullable while the new one is not: a ticket with no requester, which
        /// TicketAdded's null check allows, yields an old id of null and a new id of, say, 42.
        /// </summary>
        public int? OldRequesterId { get; private set; }

        public OriginSnapshot Origin { get; private set; }

        public Guid TicketId { get; private set; }

        public Guid TicketRequesterChangedEventId { get; private set; }
    }
}
