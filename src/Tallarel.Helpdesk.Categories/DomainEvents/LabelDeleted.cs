/*
 * Raised by LabelRepository.Delete with the Id passed in, after the label has been flagged Deleted
 * rather than removed from the set.
 */
using System;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.Categories.DomainEvents
{
    public class LabelDeleted : IDomainEvent
    {
        public LabelDeleted(Guid id, OriginSnapshot origin)
        {
            Id = id;
            Origin = origin;
        }

        public Guid Id { get; private set; }

        public OriginSnapshot Origin { get; private set; }
    }
}
