/*
 * Contract for subscribing a DomainScopeEvent callback to one domain event type.
 */
using Tallarel.Core.Domain.Model.EventBus;

namespace Tallarel.Core.Domain;

public interface ICoreEventBus
{
    void Register<TDomainEvent>(DomainScopeEvent<TDomainEvent> a)
        where TDomainEvent : IDomainEvent;
}
