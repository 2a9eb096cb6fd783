/*
 * A domain event for giving a ticket an assignee, carrying the ticket id, the new assignee's user
 * id, the origin and the id of the related TicketAssigneeChangedEvent.
 */
namespace Tallarel.Helpdesk.Tickets.DomainEvents
{
    using System;
    using Tallarel.Helpdesk.DomainModel.DomainEvents;
    using Tallarel.Helpdesk.DomainModel.TicketEvents;
    using Tallarel.HelpDesk.Domain.Model.EventBus;

    public class TicketAssigneeSet : IDomainEvent
    {
        public TicketAssigneeSet(OriginSnapshot origin, Guid ticketId, int newAssigneeId, TicketAssigneeChangedEvent ticketAssigneeChangedEvent)
        {
            this.TicketId = ticketId;
            this.NewAssigneeId = newAssigneeId;
            this.TicketAssigneeChangedEventId = ticketAssigneeChangedEvent.Id;
            this.Origin = origin;
        }

        /// <summary>
        /// This constructor can be called only from derived types, and it leaves every property at
        /// its default value, such as Guid.Empty and a zero id.
        /// </summary>
        protected TicketAssigneeSet()
        {
        }

        public int NewAssigneeId { get; private set; }

        public OriginSnapshot Origin { get; private set; }

        public Guid TicketAssigneeChangedEventId { get; private set; }

        public Guid TicketId { get; private set; }
    }
}
