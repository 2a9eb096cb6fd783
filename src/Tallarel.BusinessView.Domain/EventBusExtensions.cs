/*
 * Adds a params form of Trigger so events can be listed inline; the collected array is then passed
 * to the bus.
 */
using Tallarel.BusinessView.Domain.Model.EventBus;

namespace Tallarel.BusinessView.Domain
{
    public static class EventBusExtensions
    {
        public static void Trigger<TDomainEvent>(this IEventBus bus, params TDomainEvent[] domainEvent)
            where TDomainEvent : IDomainEvent => bus.Trigger<TDomainEvent>(domainEvent);
    }
}
