using Tallarel.BusinessView.Domain.Model.EventBus;
using Tallarel.Core.Domain;

using System.Collections.Generic;



namespace Tallarel.BusinessView.Domain
{
    /// <inheritdoc cref="ICoreEventBus" />
    /// <summary>
    /// Pipeline for handlers of domain events (<see cref="T:Tallarel.BusinessView.Domain.Model.EventBus.IDomainEvent" />).
    /// </summary>
    public interface IEventBus : ICoreEventBus
    {
        /// <summary>
        /// Queue domain event to be processed by the bus
        /// </summary>
        /// <param name="domainEvents">Event to be processed</param>
        void Trigger<TDomainEvent>(IEnumerable<TDomainEvent> domainEvents)
            where TDomainEvent : IDomainEvent;
    }
}
