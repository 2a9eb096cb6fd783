/*
 * A domain event for a watcher leaving a ticket, matching TicketWatcherAdded field for field: the
 * ticket and watcher ids, the origin, an event id and the Explicitly flag.
 */
namespace Tallarel.Helpdesk.Tickets.DomainEvents
{
    using System;
    using Tallarel.Helpdesk.DomainModel;
    using Tallarel.Helpdesk.DomainModel.DomainEvents;
    using Tallarel.HelpDesk.Domain.Model.EventBus;

    public class TicketWatcherRemoved : IDomainEvent
    {
        public TicketWatcherRemoved(OriginSnapshot origin, Guid ticketId, int watcherId, Guid eventId, bool explicitly)
        {
            this.TicketId = ticketId;
            this.WatcherId = watcherId;
            this.Origin = origin;
            this.Explicitly = explicitly;
            this.EventId = eventId;
        }

        /// <summary>
        /// This constructor can be called only from derived types and sets Origin alone, so the
        /// ids, EventId and Explicitly stay at default values such as Guid.Empty, zero and false.
        /// </summary>
        protected TicketWatcherRemoved(Origin origin)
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
