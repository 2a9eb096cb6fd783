/*
 * Turns reporting domain events into persisted log rows and back. EventLog.Create copies the
 * event's name, entity type, id and name into their own columns, records the runtime type's full
 * name and stores the whole event as JSON through EventLogDomainService.Serialize. Deserialize
 * reverses this by resolving the stored type name and reading the JSON with the same options.
 */
using System.Text.Json;
using Tallarel.nVisionDotNet.Domain.Aggregates;
using MassTransit;

namespace Tallarel.nVisionDotNet.Domain.EventLogs;

public class EventLog
{
	public Guid Id { get; init; }

	public DateTime CreatedDate { get; init; }

	public int? CreatedBy { get; init; }

	public EventName Name { get; init; }

	public string Type { get; init; } = null!;

	public EntityType EntityType { get; init; }

	public Guid EntityId { get; init; }

	public string? EntityName { get; init; }

	public string? Data { get; init; }

	private EventLog()
	{
	}

	/// <summary>
	/// Id comes from MassTransit's NewId and CreatedDate from the UTC clock; createdBy may be null.
	/// Type becomes an empty string only when the runtime type has no full name.
	/// </summary>
	public static EventLog Create(IReportingDomainEvent domainEvent, int? createdBy)
	{
		ArgumentNullException.ThrowIfNull(domainEvent);

		return new EventLog
		{
			Id = NewId.NextGuid(),
			CreatedDate = DateTime.UtcNow,
			CreatedBy = createdBy,
			Name = domainEvent.Name,
			Type = domainEvent.GetType().FullName ?? "",
			EntityType = domainEvent.EntityType,
			EntityId = domainEvent.EntityId,
			EntityName = domainEvent.EntityName,
			Data = EventLogDomainService.Serialize(domainEvent)
		};
	}
}

public class EventLogDomainService : IEventLogDomainService
{
	/// <summary>
	/// Shared by Serialize and Deserialize so enum values are written and read as their names;
	/// changing it changes how already stored rows are read.
	/// </summary>
	private static readonly JsonSerializerOptions Options = new()
	{
		Converters = { new System.Text.Json.Serialization.JsonStringEnumConverter() }
	};

	public static string Serialize(IReportingDomainEvent domainEvent)
	{
		ArgumentNullException.ThrowIfNull(domainEvent);

		return JsonSerializer.Serialize(domainEvent, domainEvent.GetType(), Options);
	}

	public IReportingDomainEvent? Deserialize(string type, string data)
	{
		if (string.IsNullOrWhiteSpace(data))
			return null;

		// A full name without an assembly qualifier resolves only for types Type.GetType finds in
		// the calling assembly or the core library. An unresolved name yields null rather than an
		// exception.
		var resolvedType = System.Type.GetType(type);
		if (resolvedType is null)
			return null;
		return JsonSerializer.Deserialize(data, resolvedType, Options) as IReportingDomainEvent;
	}
}
