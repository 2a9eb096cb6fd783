/*
 * Callback that takes one domain event. The in modifier lets a handler for a base event type serve
 * derived event types.
 */
using Tallarel.Core.Domain.Model.EventBus;

namespace Tallarel.Core.Domain;

public delegate void DomainScopeEvent<in TDomainEvent>(TDomainEvent arg)
    where TDomainEvent : IDomainEvent;
