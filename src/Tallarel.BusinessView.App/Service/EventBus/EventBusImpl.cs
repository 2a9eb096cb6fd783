using System.Collections.Generic;
using Tallarel.Core.App.Service.EventBus;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model;
using Tallarel.Core.Domain.Model.RequestContext;
using Tallarel.BusinessView.Domain;
using Tallarel.BusinessView.Domain.Model.EventBus;

namespace Tallarel.BusinessView.App.Service.EventBus
{
    /// <summary>
    /// Event bus implementation.
    /// </summary>
    public class EventBusImpl : EventBusBase<HandlerEvent, HandlerGroup>, IEventBus
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="eventsPersistenceContext">Event persistence context.</param>
        /// <param name="domainEventSerializer">Domain event serializer.</param>
        public EventBusImpl(IEventsPersistenceContext<HandlerEvent, HandlerGroup> eventsPersistenceContext,
            IDomainEventSerializer domainEventSerializer) : base(eventsPersistenceContext, domainEventSerializer)
        { }

        /// <summary>
        /// Triggers domain events to be stored in persistence context.
        /// </summary>
        /// <param name="domainEvents">Domain events.</param>
        /// <typeparam name="TDomainEvent">Type of domain events.</typeparam>
        public void Trigger<TDomainEvent>(IEnumerable<TDomainEvent> domainEvents)
            where TDomainEvent : IDomainEvent
        {
            // Hands the events to the base class, which stores them through the persistence
            // context given to the constructor.
            TriggerImpl(domainEvents);
        }
    }
}
