/*
 * A domain event raised by TicketCommentService after a comment is appended, naming the ticket,
 * the comment event id, the origin and the users the comment made watchers.
 */
namespace Tallarel.Helpdesk.Tickets.DomainEvents
{
    using System;
    using System.Collections.Generic;
    using Tallarel.Helpdesk.DomainModel.DomainEvents;
    using Tallarel.HelpDesk.Domain.Model.EventBus;

    public class TicketCommentAdded : IDomainEvent
    {
        public TicketCommentAdded(Guid ticketId, Guid commentId, OriginSnapshot origin, IEnumerable<UserOrigin> watchersAdded)
        {
            this.TicketId = ticketId;
            this.CommentId = commentId;
            this.Origin = origin;
            // The sequence is stored as passed in and may be null.
            this.WatchersAdded = watchersAdded;
        }

        public Guid CommentId { get; private set; }

        public OriginSnapshot Origin { get; private set; }

        public Guid TicketId { get; private set; }

        public IEnumerable<UserOrigin> WatchersAdded { get; private set; }
    }
}
