/*
 * Internal contract that invokes a callback with a domain event and reports, per event type,
 * whether that callback can be invoked.
 */
namespace Tallarel.Core.Domain.Model.EventBus.Internal;

internal interface IDomainScopeEventInvoker
{
    void Invoke(IDomainEvent domainEvent);

    bool CanBeInvoke<TDomainEvent>()
        where TDomainEvent : IDomainEvent;
}
