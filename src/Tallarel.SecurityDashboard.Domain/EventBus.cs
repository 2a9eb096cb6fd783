/*
 * Extends the core event bus with batch triggering of domain events, plus a params helper.
 */
namespace Tallarel.SecurityDashboard.Domain
{
    using DomainModel.DomainEvents;
    using System.Collections.Generic;

    public interface IEventBus : Core.Domain.ICoreEventBus
    {
        void Trigger<TDomainEvent>(IEnumerable<TDomainEvent> domainEvents) where TDomainEvent : class, IDomainEvent;
    }

    public static class EventBusExtensions
    {
        /// <summary>
        /// The array binds to the instance IEnumerable overload, so all arguments are triggered as
        /// one batch.
        /// </summary>
        public static void Trigger<TDomainEvent>(this IEventBus bus, params TDomainEvent[] domainEvent) where TDomainEvent : class, IDomainEvent => bus.Trigger(domainEvent);
    }
}
