/*
 * Converts a domain event into a storable JSON payload, its type name and its module.
 */
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.Infrastructure.Services;

public interface IDomainEventSerializer
{
	EventSerializeResult Serialize<TNVisionWebDomainEvent>(TNVisionWebDomainEvent domainEvent) where TNVisionWebDomainEvent : INVisionWebDomainEvent;
}
