/*
 * A domain event for moving a ticket from one assignee to another; both user ids are required
 * ints, unlike TicketAssigneeSet and TicketAssigneeRemoved, which each carry only the new or only
 * the old id.
 */
namespace Tallarel.Helpdesk.Tickets.DomainEvents
{
    using System;
    using Tallarel.Helpdesk.DomainModel.DomainEvents;
    using Tallarel.Helpdesk.DomainModel.TicketEvents;
    using Tallarel.HelpDesk.Domain.Model.EventBus;

    public class TicketAssigneeChanged : IDomainEvent
    {
        public TicketAssigneeChanged(OriginSnapshot origin, Guid ticketId, int newAssigneeId, int oldAssigneeId, TicketAssigneeChangedEvent ticketAssigneeChangedEvent)
        {
            this.TicketId = ticketId;
            this.NewAssigneeId = newAssigneeId;
            this.OldAssigneeId = oldAssigneeId;
            // Only the id of the TicketAssigneeChangedEvent is kept, so this domain event holds no
            // reference to the ticket event object.
            this.TicketAssigneeChangedEventId = ticketAssigneeChangedEvent.Id;
            this.Origin = origin;
        }

        protected TicketAssigneeChanged()
        {
        }

        public int NewAssigneeId { get; private set; }

        public int OldAssigneeId { get; private set; }

        public OriginSnapshot Origin { get; private set; }

        public Guid TicketAssigneeChangedEventId { get; private set; }

        public Guid TicketId { get; private set; }
    }
}
