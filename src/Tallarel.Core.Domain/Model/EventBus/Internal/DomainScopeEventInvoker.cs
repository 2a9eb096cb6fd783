/*
 * Wraps a typed DomainScopeEvent delegate behind the untyped IDomainScopeEventInvoker. Invoke
 * casts the event, so a mismatched type throws InvalidCastException, and CanBeInvoke needs exact
 * type equality, so subtypes do not match.
 */
namespace Tallarel.Core.Domain.Model.EventBus.Internal {
    internal class DomainScopeEventInvoker<TDomainEvent> : IDomainScopeEventInvoker
        where TDomainEvent : IDomainEvent {
        private readonly DomainScopeEvent<TDomainEvent> _runner;

        public DomainScopeEventInvoker(DomainScopeEvent<TDomainEvent> runner) {
            _runner = runner;
        }

        public void Invoke(IDomainEvent domainEvent) {
            _runner((TDomainEvent)domainEvent);
        }
        public bool CanBeInvoke<TDomainEvent1>()
            where TDomainEvent1 : IDomainEvent {
            return typeof(TDomainEvent1) == typeof(TDomainEvent);
        }
    }
}
