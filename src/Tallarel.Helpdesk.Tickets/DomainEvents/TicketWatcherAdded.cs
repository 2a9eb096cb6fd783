/*
 * A domain event for a user becoming a watcher of a ticket, carrying the ticket and watcher ids,
 * the origin, an event id and the Explicitly flag as the caller passed it.
 */
namespace Tallarel.Helpdesk.Tickets.DomainEvents
{
    using System;
    using Tallarel.Helpdesk.DomainModel;
    using Tallarel.Helpdesk.DomainModel.DomainEvents;
    using Tallarel.HelpDesk.Domain.Model.EventBus;

    public class TicketWatcherAdded : IDomainEvent
    {
        public TicketWatcherAdded(OriginSnapshot origin, Guid ticketId, int watcherId, Guid eventId, bool explicitly)
        {
            this.TicketId = ticketId;
            this.WatcherId = watcherId;
            this.Origin = origin;
            this.Explicitly = explicitly;
            this.EventId = eventId;
        }

        /// <summary>
        /// This constructor sets only Origin, from an Origin value, so the ids, EventId and
        /// Explicitly keep their default values.
        /// </summary>
        protected TicketWatcherAdded(Origin origin)
        {
            this.Origin = origin;
        }

        public Guid EventId { get; private set; }

        public bool Explicitly { get; private set; }

        public OriginSnapshot Origin { get; private set; }

        public Guid TicketId { get; private set; }

        public int WatcherId { get; private set; }
    }
}
