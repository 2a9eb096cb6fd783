/*
 * Event payloads raised by ReportSchedule, one class per kind of change. Each passes
 * EntityType.ReportSchedule, its EventName, the schedule id and a name to the base. Change events
 * carry old and new values side by side, so a log entry reads on its own, while the created event
 * snapshots the initial configuration. Private JsonConstructor constructors with init setters let
 * the serializer rebuild them from stored JSON, so renaming a property changes which stored fields
 * map onto it.
 */
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;
using Tallarel.nVisionDotNet.Domain.Reports;

namespace Tallarel.nVisionDotNet.Domain.ReportSchedules.Events;

/// <summary>
/// Snapshot at creation that includes the template name so the entry names the template without a
/// lookup; parameter JSON is not part of it.
/// </summary>
public class ReportScheduleCreatedEvent : ReportingDomainEvent
{
	public Guid ReportTemplateId { get; init; }
	public string ReportTemplateName { get; init; } = null!;
	public ReportFileFormat FileFormat { get; init; }
	public string Cron { get; init; } = null!;
	public DateTime StartDate { get; init; }
	public string RecipientsJson { get; init; } = null!;

	[JsonConstructor]
	private ReportScheduleCreatedEvent()
	{
	}

	public ReportScheduleCreatedEvent(
		Guid id,
		string name,
		Guid reportTemplateId,
		string reportTemplateName,
		ReportFileFormat fileFormat,
		string cron,
		DateTime startDate,
		string recipientsJson)
		: base(EntityType.ReportSchedule, EventName.ReportScheduleCreated, id, name)
	{
		ReportTemplateId = reportTemplateId;
		ReportTemplateName = reportTemplateName;
		FileFormat = fileFormat;
		Cron = cron;
		StartDate = startDate;
		RecipientsJson = recipientsJson;
	}
}

/// <summary>
/// Carries the template name and the schedule creator's id, which ReportSchedule.Delete reads from
/// its inherited CreatedBy.
/// </summary>
public class ReportScheduleDeletedEvent : ReportingDomainEvent
{
	public string ReportTemplateName { get; init; } = null!;
	public int? CreatedBy { get; init; }

	[JsonConstructor]
	private ReportScheduleDeletedEvent()
	{
	}

	public ReportScheduleDeletedEvent(Guid id, string name, string reportTemplateName, int? createdBy)
		: base(EntityType.ReportSchedule, EventName.ReportScheduleDeleted, id, name)
	{
		ReportTemplateName = reportTemplateName;
		CreatedBy = createdBy;
	}
}

/// <summary>
/// Either side may be null because ReportSchedule maps blank descriptions to null before comparing.
/// </summary>
public class ReportScheduleDescriptionChangedEvent : ReportingDomainEvent
{
	public string? OldDescription { get; init; }
	public string? NewDescription { get; init; }

	[JsonConstructor]
	private ReportScheduleDescriptionChangedEvent()
	{
	}

	public ReportScheduleDescriptionChangedEvent(
		Guid id,
		string name,
		string? oldDescription,
		string? newDescription)
		: base(EntityType.ReportSchedule, EventName.ReportScheduleDescriptionChanged, id, name)
	{
		OldDescription = oldDescription;
		NewDescription = newDescription;
	}
}

/// <summary>
/// Both formats are enums and are logged by name through the event log's string enum converter.
/// </summary>
public class ReportScheduleFileFormatChangedEvent : ReportingDomainEvent
{
	public ReportFileFormat OldFileFormat { get; init; }
	public ReportFileFormat NewFileFormat { get; init; }

	[JsonConstructor]
	private ReportScheduleFileFormatChangedEvent()
	{
	}

	public ReportScheduleFileFormatChangedEvent(
		Guid id,
		string name,
		ReportFileFormat oldFileFormat,
		ReportFileFormat newFileFormat)
		: base(EntityType.ReportSchedule, EventName.ReportScheduleFileFormatChanged, id, name)
	{
		OldFileFormat = oldFileFormat;
		NewFileFormat = newFileFormat;
	}
}

/// <summary>
/// Cron and start date travel together because ReportSchedule raises this when either one differs;
/// the unchanged one appears with equal old and new values.
/// </summary>
public class ReportScheduleFrequencyChangedEvent : ReportingDomainEvent
{
	public string OldCron { get; init; } = null!;
	public string NewCron { get; init; } = null!;
	public DateTime OldStartDate { get; init; }
	public DateTime NewStartDate { get; init; }

	[JsonConstructor]
	private ReportScheduleFrequencyChangedEvent()
	{
	}

	public ReportScheduleFrequencyChangedEvent(
		Guid id,
		string name,
		string oldCron,
		string newCron,
		DateTime oldStartDate,
		DateTime newStartDate)
		: base(EntityType.ReportSchedule, EventName.ReportScheduleFrequencyChanged, id, name)
	{
		OldCron = oldCron;
		NewCron = newCron;
		OldStartDate = oldStartDate;
		NewStartDate = newStartDate;
	}
}

public class ReportScheduleNameChangedEvent : ReportingDomainEvent
{
	public string OldName { get; init; } = null!;
	public string NewName { get; init; } = null!;

	[JsonConstructor]
	private ReportScheduleNameChangedEvent()
	{
	}

	/// <summary>
	/// As with parameter sets, the base receives the new name as the entity name.
	/// </summary>
	public ReportScheduleNameChangedEvent(Guid id, string oldName, string newName)
		: base(EntityType.ReportSchedule, EventName.ReportScheduleNameChanged, id, newName)
	{
		OldName = oldName;
		NewName = newName;
	}
}

/// <summary>
/// Holds the complete parameter JSON before and after the change rather than a diff.
/// </summary>
public class ReportScheduleParameterChangedEvent : ReportingDomainEvent
{
	public string? OldParametersJson { get; init; }
	public string? NewParametersJson { get; init; }

	[JsonConstructor]
	private ReportScheduleParameterChangedEvent()
	{
	}

	public ReportScheduleParameterChangedEvent(Guid id, string name, string? oldParametersJson,
		string? newParametersJson)
		: base(EntityType.ReportSchedule, EventName.ReportScheduleParameterChanged, id, name)
	{
		OldParametersJson = oldParametersJson;
		NewParametersJson = newParametersJson;
	}
}

/// <summary>
/// Logs only the delta the caller supplied, not the resulting list. ReportSchedule raises it only
/// when that delta is non-null and the full recipients JSON changed.
/// </summary>
public class ReportScheduleRecipientsAddedEvent : ReportingDomainEvent
{
	public string AddedRecipientsJson { get; init; } = null!;

	[JsonConstructor]
	private ReportScheduleRecipientsAddedEvent()
	{
	}

	public ReportScheduleRecipientsAddedEvent(Guid id, string name, string addedRecipientsJson)
		: base(EntityType.ReportSchedule, EventName.ReportScheduleRecipientsAdded, id, name)
	{
		AddedRecipientsJson = addedRecipientsJson;
	}
}

/// <summary>
/// Counterpart of the added event, raised under the same conditions with the caller's removed
/// delta.
/// </summary>
public class ReportScheduleRecipientsRemovedEvent : ReportingDomainEvent
{
	public string RemovedRecipientsJson { get; init; } = null!;

	[JsonConstructor]
	private ReportScheduleRecipientsRemovedEvent()
	{
	}

	public ReportScheduleRecipientsRemovedEvent(Guid id, string name, string removedRecipientsJson)
		: base(EntityType.ReportSchedule, EventName.ReportScheduleRecipientsRemoved, id, name)
	{
		RemovedRecipientsJson = removedRecipientsJson;
	}
}
