/*
 * Lets callers pass one or more domain events of a single type as separate arguments, handing the
 * resulting array to Trigger on the bus in one call.
 */
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.HelpDesk.Domain;

public static class EventBusExtensions
{
    public static void Trigger<TDomainEvent>(this IEventBus bus, params TDomainEvent[] domainEvent)
        where TDomainEvent : class, IDomainEvent
    {
        bus.Trigger(domainEvent);
    }
}
