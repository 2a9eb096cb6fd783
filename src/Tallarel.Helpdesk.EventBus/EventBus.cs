/*
 * Producer side of the bus. Trigger serializes a domain event, times that step and adds a BusEvent
 * row to the persistence context without saving, so the row is stored only when that context is
 * saved. StartEventProcessing wakes the worker through a named system-wide wait handle.
 */
namespace Tallarel.Helpdesk.EventBus
{
    using System.Diagnostics;
    using System.Threading;
    using Entities;
    using Serialization;

    internal class EventBus : IEventBus
    {
        private readonly IEventsPersistenceContext _eventsPersistenceContext;
        private readonly IDomainEventSerializer _domainEventSerializer;

        public EventBus(IEventsPersistenceContext eventsPersistenceContext, IDomainEventSerializer domainEventSerializer)
        {
            _eventsPersistenceContext = eventsPersistenceContext;
            _domainEventSerializer = domainEventSerializer;
        }

        public void Trigger<T>(T domainEvent) where T : class, IDomainEvent
        {
            var sw = new Stopwatch();
            sw.Start();
            var payload = _domainEventSerializer.Serialize(domainEvent);
            sw.Stop();
            // The runtime type is stored rather than T, so the event's concrete type is recorded
            // even when it is passed as a base type.
            var domainEventType = domainEvent.GetType().AssemblyQualifiedName;
            var busEvent = new BusEvent(domainEventType, payload)
            {
                SerializationDuration = sw.Elapsed
            };
            _eventsPersistenceContext.Events.Add(busEvent);
        }

        public void StartEventProcessing()
        {
            // The name is the one HandlersHost gives its own handle, so both refer to the same
            // kernel event, and auto-reset lets one pending wait through.
            var signal = new EventWaitHandle(false, EventResetMode.AutoReset, typeof(HandlersHost).AssemblyQualifiedName);
            signal.Set();
        }
    }
}
