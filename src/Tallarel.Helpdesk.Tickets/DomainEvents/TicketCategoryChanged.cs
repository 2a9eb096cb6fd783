/*
 * Records a ticket's category change as a domain event. The id and name of the old and new
 * category are copied into small snapshots, so the event holds plain values rather than Category
 * objects.
 */
using System;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Tickets.DomainEvents {

    public class CategorySnapshot{
        public Guid Id { get; set; }
        public string Name { get; set; }
    }

    public class TicketCategoryChanged : IDomainEvent
    {
        /// <summary>
        /// The new category comes before the old one in the argument list. Both categories and the
        /// ticket event must be non-null, because each is dereferenced.
        /// </summary>
        public TicketCategoryChanged(Guid ticketId, OriginSnapshot origin,
            Category newCategory, Category oldCategory,
            TicketCategoryChangedEvent ticketCategoryChangedEvent)
        {
            TicketId = ticketId;
            Origin = origin;
            NewCategory = new CategorySnapshot() { Id = newCategory.Id, Name = newCategory.Name };
            OldCategory = new CategorySnapshot() { Id = oldCategory.Id, Name = oldCategory.Name };
            // Only the id of the ticket event is kept.
            TicketCategoryChangedEventId = ticketCategoryChangedEvent.Id;
        }

        protected TicketCategoryChanged()
        {

        }

        public Guid TicketId { get; private set; }
        public OriginSnapshot Origin { get; private set; }
        public CategorySnapshot OldCategory { get; private set; }
        public CategorySnapshot NewCategory { get; private set; }
        public Guid TicketCategoryChangedEventId { get; private set; }

    }
}
