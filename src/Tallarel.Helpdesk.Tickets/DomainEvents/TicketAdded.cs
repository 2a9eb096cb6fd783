/*
 * A domain event recording a new ticket as ids rather than entity references: the ticket id, the
 * optional assignee, creator and requester user ids, the origin, and the id of the matching
 * created event.
 */
namespace Tallarel.Helpdesk.Tickets.DomainEvents
{
    using System;
    using Tallarel.Helpdesk.DomainModel.DomainEvents;
    using Tallarel.Helpdesk.DomainModel.Tickets;
    using Tallarel.HelpDesk.Domain.Model.EventBus;

    public class TicketAdded : IDomainEvent
    {
        public TicketAdded(Ticket ticket, OriginSnapshot origin, Guid ticketCreatedEventId)
        {
            this.TicketId = ticket.Id;
            // The null-conditional reads leave an id null when the ticket has no assignee, creator
            // or requester, instead of throwing.
            this.TicketAssigeeId = ticket.Assignee?.Id;
            this.TicketCreatorId = ticket.CreatorUser?.Id;
            this.TicketRequesterId = ticket.Requester?.Id;
            this.Origin = origin;
            this.TicketCreatedEventId = ticketCreatedEventId;
        }

        protected TicketAdded()
        {
        }

        public OriginSnapshot Origin { get; protected set; }

        public int? TicketAssigeeId { get; protected set; }

        public Guid TicketCreatedEventId { get; protected set; }

        public int? TicketCreatorId { get; protected set; }

        public Guid TicketId { get; private set; }

        public int? TicketRequesterId { get; protected set; }
    }
}
