/*
 * Converts domain events to JSON and back with Newtonsoft.Json, reading the payload and type name
 * stored on a handler event.
 */
using System;
using Tallarel.Helpdesk.EventBus.Entities;
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.EventBus.Serialization
{
    internal class DomainEventSerializer : IDomainEventSerializer
    {
        public string Serialize(IDomainEvent domainEvent)
        {
            return JsonConvert.SerializeObject(domainEvent);
        }

        public IDomainEvent Deserialize(HandlerEvent handlerEvent)
        {
            // Type.GetType needs an assembly-qualified name for types outside the calling
            // assembly, and otherwise returns null.
            Type type = Type.GetType(handlerEvent.DomainEventType);

            var result = (IDomainEvent)JsonConvert.DeserializeObject(handlerEvent.DomainEventPayload, type, new JsonSerializerSettings { ContractResolver = new NonPublicPropertiesResolver() });
            return result;
        }
    }
}
