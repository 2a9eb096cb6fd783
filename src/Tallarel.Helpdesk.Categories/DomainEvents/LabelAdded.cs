/*
 * Raised by LabelRepository.Add with the new label's Id and the current origin, right after the
 * label is added to the context's set.
 */
using System;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.Categories.DomainEvents
{
    public class LabelAdded : IDomainEvent
    {
        public LabelAdded(Guid id, OriginSnapshot origin)
        {
            Id = id;
            Origin = origin;
        }

        public Guid Id { get; private set; }

        public OriginSnapshot Origin { get; private set; }
    }
}
