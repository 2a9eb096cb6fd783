/*
 * Turns a batch of domain events into stored bus records, then hands the same events to in-process
 * handlers. A derived bus calls TriggerImpl. Each event is serialized, wrapped with its
 * assembly-qualified type name and serialization time, and added to the persistence context's
 * BusEvents. After that, each registered invoker whose CanBeInvoke accepts the batch type receives
 * every event.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Core.App.Service.EventBus.Internal;

namespace Tallarel.Core.App.Service.EventBus
{
    public abstract class EventBusBase<THandlerEvent, THandlerGroup> :
        ICoreEventBus
        where THandlerEvent : HandlerEvent<THandlerGroup>
        where THandlerGroup : System.Enum
    {
        private readonly IDomainEventSerializer _domainEventSerializer;
        private readonly IEventsPersistenceContext<THandlerEvent, THandlerGroup> _eventsPersistenceContext;
        /// <summary>
        /// Created on the first Register call; until then it stays null, and TriggerScope treats
        /// null as having no handlers.
        /// </summary>
        private List<IDomainScopeEventInvoker> _scopeEvents;

        protected EventBusBase(IEventsPersistenceContext<THandlerEvent, THandlerGroup> eventsPersistenceContext, IDomainEventSerializer domainEventSerializer)
        {
            _eventsPersistenceContext = eventsPersistenceContext;
            _domainEventSerializer = domainEventSerializer;
        }

        protected void TriggerImpl<TDomainEvent>(IEnumerable<TDomainEvent> p) where TDomainEvent : IDomainEvent
        {
            // The sequence is turned into an array once, so it is enumerated a single time and the
            // same array feeds both the serialization loop and TriggerScope.
            var domainEvents = p.ToArray();
            var busEvents = new List<BusEvent>();

            foreach (var savedEvent in domainEvents)
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();

                var json = _domainEventSerializer.Serialize(savedEvent);
                stopwatch.Stop();

                // GetType gives the runtime type, so a subtype is stored under its own
                // assembly-qualified name even when TDomainEvent is a base interface; Type.GetType
                // can resolve that name again when the payload is read.
                var busEvent = new BusEvent(savedEvent.GetType().AssemblyQualifiedName, json)
                { SerializationDuration = stopwatch.Elapsed };

                busEvents.Add(busEvent);
            }

            if (busEvents.Any())
            {
                _eventsPersistenceContext.BusEvents.AddRange(busEvents);
            }

            // Runs after the records are added; for an empty batch no records are added and no
            // handler is invoked.
            TriggerScope(domainEvents);
        }

        public void Register<TDomainEvent>(DomainScopeEvent<TDomainEvent> a) where TDomainEvent : IDomainEvent
        {
            (_scopeEvents ??= new List<IDomainScopeEventInvoker>()).Add(new DomainScopeEventInvoker<TDomainEvent>(a));
        }
        private void TriggerScope<TDomainEvent>(TDomainEvent[] domainEvents) where TDomainEvent : IDomainEvent
        {
            if (_scopeEvents != null)
            {
                foreach (var scopeEvent in _scopeEvents)
                {
                    // Whether an invoker matches depends on the batch's static TDomainEvent, not
                    // on each event's runtime type.
                    if (scopeEvent.CanBeInvoke<TDomainEvent>())
                    {
                        foreach (var domainEvent in domainEvents)
                        {
                            scopeEvent.Invoke(domainEvent);
                        }
                    }
                }
            }
        }
    }
}
