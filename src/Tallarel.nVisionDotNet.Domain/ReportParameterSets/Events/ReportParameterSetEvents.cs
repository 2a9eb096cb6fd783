/*
 * Event payloads raised by ReportParameterSet for creation, deletion, renaming and parameter
 * changes. Each one passes EntityType.ReportParameterSet and its matching EventName to the base,
 * with the set's name as the entity name, and adds only the fields it needs beyond that. The
 * private JsonConstructor constructors let the JSON serializer rebuild them, with init setters
 * filling the properties.
 */
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportParameterSets.Events;

public class ReportParameterSetCreatedEvent : ReportingDomainEvent
{
	public Guid ReportTemplateId { get; init; }

	[JsonConstructor]
	private ReportParameterSetCreatedEvent()
	{
	}

	/// <summary>
	/// The template id is carried here because the base event holds only the set's own id and name.
	/// </summary>
	public ReportParameterSetCreatedEvent(Guid id, string name, Guid reportTemplateId)
		: base(EntityType.ReportParameterSet, EventName.ReportParameterSetCreated, id, name)
	{
		ReportTemplateId = reportTemplateId;
	}
}

public class ReportParameterSetDeletedEvent : ReportingDomainEvent
{
	[JsonConstructor]
	private ReportParameterSetDeletedEvent()
	{
	}

	public ReportParameterSetDeletedEvent(Guid id, string name)
		: base(EntityType.ReportParameterSet, EventName.ReportParameterSetDeleted, id, name)
	{
	}
}

public class ReportParameterSetNameChangedEvent : ReportingDomainEvent
{
	public string OldName { get; init; } = null!;
	public string NewName { get; init; } = null!;

	[JsonConstructor]
	private ReportParameterSetNameChangedEvent()
	{
	}

	/// <summary>
	/// The entity name passed to the base is the new name, so the log row shows the post-rename
	/// name while OldName keeps the previous one.
	/// </summary>
	public ReportParameterSetNameChangedEvent(Guid id, string oldName, string newName)
		: base(EntityType.ReportParameterSet, EventName.ReportParameterSetNameChanged, id, newName)
	{
		OldName = oldName;
		NewName = newName;
	}
}

public class ReportParameterSetParametersChangedEvent : ReportingDomainEvent
{
	[JsonConstructor]
	private ReportParameterSetParametersChangedEvent()
	{
	}

	public ReportParameterSetParametersChangedEvent(Guid id, string name)
		: base(EntityType.ReportParameterSet, EventName.ReportParameterSetParametersChanged, id, name)
	{
	}
}
