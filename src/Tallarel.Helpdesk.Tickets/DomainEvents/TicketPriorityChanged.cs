/*
 * A domain event for a priority change, recording the old and new priority as PrioritySnapshot
 * copies, plus the ticket id, the origin and the id of the related TicketPriorityChangedEvent.
 */
namespace Tallarel.Helpdesk.Tickets.DomainEvents
{
    using System;
    using Tallarel.Helpdesk.DomainModel;
    using Tallarel.Helpdesk.DomainModel.DomainEvents;
    using Tallarel.Helpdesk.DomainModel.TicketEvents;
    using Tallarel.HelpDesk.Domain.Model.EventBus;

    public class TicketPriorityChanged : IDomainEvent
    {
        public TicketPriorityChanged(Guid ticketId, OriginSnapshot origin, Priority newPriority, Priority oldPriority, TicketPriorityChangedEvent ticketPriorityChangedEvent)
        {
            this.TicketId = ticketId;
            this.Origin = origin;
            // Copying Id and Name into new snapshot objects means later edits to the Priority
            // entities, such as a rename, do not change what this event reports.
            this.NewPriority = new PrioritySnapshot { Id = newPriority.Id, Name = newPriority.Name };
            this.OldPriority = new PrioritySnapshot { Id = oldPriority.Id, Name = oldPriority.Name };
            this.TicketPriorityChangedEventId = ticketPriorityChangedEvent.Id;
        }

        protected TicketPriorityChanged()
        {
        }

        public Guid TicketId { get; private set; }

        public OriginSnapshot Origin { get; private set; }

        public PrioritySnapshot OldPriority { get; private set; }

        public PrioritySnapshot NewPriority { get; private set; }

        public Guid TicketPriorityChangedEventId { get; private set; }
    }
}
