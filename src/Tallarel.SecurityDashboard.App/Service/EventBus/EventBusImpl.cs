using Tallarel.Core.App.Service.EventBus;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.SecurityDashboard.Domain;
using Tallarel.SecurityDashboard.Domain.Model.EventBus;
using Tallarel.SecurityDashboard.DomainModel.DomainEvents;
using System.Collections.Generic;

namespace Tallarel.SecurityDashboard.App.Service.EventBus
{
    /// <summary>
    /// Implementation of service for working with event queue.
    /// </summary>
    public class EventBusImpl : EventBusBase<HandlerEvent, HandlerGroup>, IEventBus
    {
        /// <summary>
        /// Both the persistence context and the serializer are handed to the base class.
        /// </summary>
        public EventBusImpl(IEventsPersistenceContext<HandlerEvent, HandlerGroup> eventsPersistenceContext, IDomainEventSerializer domainEventSerializer) :
            base(eventsPersistenceContext, domainEventSerializer)
        {
        }

        /// <summary>
        /// Create and save Event entities
        /// </summary>
        /// <param name="domainEvents">List of domain events</param>
        public void Trigger<TDomainEvent>(IEnumerable<TDomainEvent> domainEvents) where TDomainEvent : class, IDomainEvent
        {
            // Passes the events on to the base implementation.
            TriggerImpl<TDomainEvent>(domainEvents);
        }
    }
}
