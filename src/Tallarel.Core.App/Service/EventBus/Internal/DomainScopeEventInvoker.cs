/*
 * Lets code that holds only an IDomainEvent run a runner typed for one event type, with
 * CanBeInvoke telling callers beforehand whether a given event type is the exact one it serves.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.EventBus;

namespace Tallarel.Core.App.Service.EventBus.Internal
{
    internal class DomainScopeEventInvoker<TDomainEvent> : IDomainScopeEventInvoker 
        where TDomainEvent : IDomainEvent
    {
        private readonly DomainScopeEvent<TDomainEvent> _runner;

        public DomainScopeEventInvoker(DomainScopeEvent<TDomainEvent> runner)
        {
            _runner = runner;
        }
        
        public void Invoke(IDomainEvent domainEvent)
        {
            // An event of any other type makes this cast throw, so callers check CanBeInvoke
            // first.
            _runner.Invoke((TDomainEvent) domainEvent);
        }

        public bool CanBeInvoke<TDomainEvent1>() where TDomainEvent1 : IDomainEvent
        {
            return typeof(TDomainEvent1) == typeof(TDomainEvent);
        }
    }
}
