/*
 * Raised by LabelRepository.Update with the label's Id even when the updater changed nothing,
 * carrying the origin current at that time.
 */
using System;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.Categories.DomainEvents
{
    public class LabelUpdated : IDomainEvent
    {
        public LabelUpdated(Guid id, OriginSnapshot origin)
        {
            Id = id;
            Origin = origin;
        }

        public Guid Id { get; private set; }

        public OriginSnapshot Origin { get; private set; }
    }
}
