/*
 * A general domain event saying a ticket changed, naming the ticket id and subject, a single
 * origin and the ids of the ticket events involved.
 */
namespace Tallarel.Helpdesk.Tickets.DomainEvents
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Tallarel.Helpdesk.DomainModel.DomainEvents;
    using Tallarel.Helpdesk.DomainModel.TicketEvents;
    using Tallarel.Helpdesk.DomainModel.Tickets;
    using Tallarel.HelpDesk.Domain.Model.EventBus;

    public class TicketUpdated : IDomainEvent
    {
        /// <summary>
        /// This overload takes the origin of the first event only and the ids of all events, so at
        /// least one event is required, since First throws on an empty array. For example,
        /// TicketUpdated(ticket, comment) gives comment.Origin and the single id comment.Id.
        /// </summary>
        public TicketUpdated(Ticket ticket, params TicketEvent[] events)
            : this(ticket, events.Select(e => e.Origin).First(), events.Select(e => e.Id))
        {
            // Empty
        }

        public TicketUpdated(Ticket ticket, OriginSnapshot origin, IEnumerable<Guid> eventIds)
        {
            this.Id = ticket.Id;
            this.TicketSubject = ticket.Subject;
            this.Origin = origin;
            this.EventIds = eventIds;
        }

        protected TicketUpdated()
        {
        }

        public IEnumerable<Guid> EventIds { get; protected set; }

        public Guid Id { get; protected set; }

        public OriginSnapshot Origin { get; protected set; }

        public string TicketSubject { get; protected set; }
    }
}
