using System;
using System.Linq;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Core.App.Helper.EventBus;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Tallarel.Core.App.Service.EventBus
{
    /// <summary>
    /// Serializes domain events to JSON and reads them back, using the type name stored with the
    /// event.
    /// </summary>
    public class DomainEventSerializer :
        IDomainEventSerializer
    {
        public IDomainEvent Deserialize(IHandlerEvent handlerEvent)
        {
            try
            {
                // DomainEventType is expected to hold an assembly-qualified name, as EventBusBase
                // stores. Otherwise GetType can return null, and the payload is then read without
                // a target type.
                // A part assembly that another program names resolves to this one, as the engine does.
                var type = Type.GetType(handlerEvent.DomainEventType, name => AppDomain.CurrentDomain.GetAssemblies()
                    .FirstOrDefault(a => a.GetName().Name == name.Name) ?? typeof(DomainEventSerializer).Assembly, null);
                var settings = SerializerSettings();
                // Non-public properties and non-public default constructors are allowed so events
                // with private setters can be rebuilt.
                settings.ContractResolver = new NonPublicPropertiesResolver();
                settings.ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor;

                return (IDomainEvent) JsonConvert.DeserializeObject(handlerEvent.DomainEventPayload, type, settings);
            }
            catch (InvalidCastException)
            {
                throw new ArgumentException("Failed to deserialize IDomainEvent of type " + handlerEvent.DomainEventType);
            }
        }

        public virtual string Serialize<TDomainEvent>(TDomainEvent domainEvent) where TDomainEvent : IDomainEvent
        {
            return JsonConvert.SerializeObject(domainEvent, SerializerSettings());
        }

        /// <summary>
        /// Override to change settings for both directions; Deserialize then replaces the contract
        /// resolver and constructor handling.
        /// </summary>
        protected virtual JsonSerializerSettings SerializerSettings()
        {
            return new JsonSerializerSettings();
        }

    }
}
