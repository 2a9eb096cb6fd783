/*
 * Event carrying the Id of a removed category and the snapshot of the origin of the change; both
 * are set in the constructor only.
 */
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Newtonsoft.Json;
using System;

namespace Tallarel.Helpdesk.Categories.DomainEvents
{
    public class CategoryRemoved : IDomainEvent
    {
        public CategoryRemoved(Guid id, OriginSnapshot origin)
        {
            Id = id;
            Origin = origin;
        }

        public Guid Id { get; private set; }

        public OriginSnapshot Origin { get; private set; }
    }
}
