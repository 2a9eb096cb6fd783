/*
 * An internal contract that invokes a domain event and reports whether a given event type can be
 * invoked.
 */
using Tallarel.Core.Domain.Model.EventBus;


namespace Tallarel.Core.App.Service.EventBus.Internal
{
    internal interface IDomainScopeEventInvoker
    {
        void Invoke(IDomainEvent domainEvent);

        bool CanBeInvoke<TDomainEvent>() where TDomainEvent : IDomainEvent;
    }
}
