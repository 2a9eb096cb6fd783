/*
 * A domain event for a subject edit, keeping the old and new subject text along with the ticket
 * id, the origin and the id of the related TicketSubjectChangedEvent.
 */
namespace Tallarel.Helpdesk.Tickets.DomainEvents
{
    using System;
    using Tallarel.Helpdesk.DomainModel.DomainEvents;
    using Tallarel.Helpdesk.DomainModel.TicketEvents;
    using Tallarel.HelpDesk.Domain.Model.EventBus;

    public class TicketSubjectChanged : IDomainEvent
    {
        public TicketSubjectChanged(Guid ticketId, OriginSnapshot origin, string newSubject, string oldSubject, TicketSubjectChangedEvent ticketSubjectChangedEvent)
        {
            this.TicketId = ticketId;
            this.Origin = origin;
            // Strings are immutable, so the stored subjects stay as they were when the event was
            // built, even if the ticket's subject changes again.
            this.NewSubject = newSubject;
            this.OldSubject = oldSubject;
            this.TicketSubjectChangedEventId = ticketSubjectChangedEvent.Id;
        }

        protected TicketSubjectChanged()
        {
        }

        public Guid TicketId { get; private set; }

        public OriginSnapshot Origin { get; private set; }

        public string OldSubject { get; private set; }

        public string NewSubject { get; private set; }

        public Guid TicketSubjectChangedEventId { get; private set; }
    }
}
