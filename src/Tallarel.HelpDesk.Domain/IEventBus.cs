/*
 * Extends the core event bus with a generic trigger that takes a batch of reference-type domain
 * events.
 */
using System.Collections.Generic;
using Tallarel.Core.Domain;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.HelpDesk.Domain
{
    public interface IEventBus : ICoreEventBus
    {
        void Trigger<TDomainEvent>(IEnumerable<TDomainEvent> domainEvents) where TDomainEvent : class, IDomainEvent;
    }
}
