/*
 * Contract for publishing domain events; Trigger accepts only reference types implementing
 * INVisionWebDomainEvent.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;

public interface INVisionWebDomainEventBus
{
    void Trigger<TNVisionWebDomainEvent>(TNVisionWebDomainEvent domainEvent)
        where TNVisionWebDomainEvent: class, INVisionWebDomainEvent;
}
