/*
 * Closes the shared event bus base over this app's HandlerEvent and HandlerGroup types. It exposes
 * a typed Trigger that hands domain events to the base implementation, which works with the
 * injected persistence context and serializer.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.App.Service.EventBus;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using System.Collections.Generic;

namespace Tallarel.HelpDesk.App.Service.EventBus
{
    public class EventBusImpl : EventBusBase<HandlerEvent, HandlerGroup>, IEventBus
    {
        public EventBusImpl(IEventsPersistenceContext<HandlerEvent, HandlerGroup> eventsPersistenceContext, IDomainEventSerializer domainEventSerializer)
                                            : base(eventsPersistenceContext, domainEventSerializer)
        {
        }

        /// <summary>
        /// The constraint limits Trigger to this domain's IDomainEvent types; the batch goes
        /// unchanged to the base TriggerImpl.
        /// </summary>
        public void Trigger<TDomainEvent>(IEnumerable<TDomainEvent> domainEvents)
                                            where TDomainEvent : class, Tallarel.HelpDesk.Domain.Model.EventBus.IDomainEvent
        {
            TriggerImpl(domainEvents);
        }
    }
}
