/*
 * Serializes an event to JSON and pairs it with its stored type name and its module. Both are
 * taken from the type argument.
 */
using Tallarel.nVisionDotNet.nVisionWebProxy.Infrastructure.Extensions;
using System.Text.Json;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.Infrastructure.Services;

internal sealed class DomainEventSerializer : IDomainEventSerializer
{
	public EventSerializeResult Serialize<TNVisionWebDomainEvent>(TNVisionWebDomainEvent domainEvent)
		where TNVisionWebDomainEvent : Abstractions.INVisionWebDomainEvent
	{
		ArgumentNullException.ThrowIfNull(domainEvent);

		// typeof uses the compile-time type argument, not GetType, so the JSON, name and module
		// all follow the declared type.
		var type = typeof(TNVisionWebDomainEvent);
		var json = JsonSerializer.Serialize(domainEvent);
		var fullTypeName = type.GetNVisionFullTypeName();

		return new EventSerializeResult
		{
			Payload = json,
			NVisionFullTypeName = fullTypeName,
			Module = type.GetNVisionWebModule()
		};
	}
}
