/*
 * A domain event for a ticket losing its assignee, carrying the ticket id, the former assignee's
 * user id, the origin and the id of the related TicketAssigneeChangedEvent.
 */
namespace Tallarel.Helpdesk.Tickets.DomainEvents
{
    using System;
    using Tallarel.Helpdesk.DomainModel.DomainEvents;
    using Tallarel.Helpdesk.DomainModel.TicketEvents;
    using Tallarel.HelpDesk.Domain.Model.EventBus;

    public class TicketAssigneeRemoved : IDomainEvent
    {
        public TicketAssigneeRemoved(OriginSnapshot origin, Guid ticketId, int oldAssigneeId, TicketAssigneeChangedEvent ticketAssigneeChangedEvent)
        {
            this.TicketId = ticketId;
            this.OldAssigneeId = oldAssigneeId;
            this.TicketAssigneeChangedEventId = ticketAssigneeChangedEvent.Id;
            this.Origin = origin;
        }

        protected TicketAssigneeRemoved()
        {
        }

        public int OldAssigneeId { get; private set; }

        public OriginSnapshot Origin { get; private set; }

        /// <summary>
        /// Unlike the other properties, this one has a public setter, so any holder of the event
        /// can change it after construction.
        /// </summary>
        public Guid TicketAssigneeChangedEventId { get; set; }

        public Guid TicketId { get; private set; }
    }
}
