/*
 * Captures a report template folder rename with both names; the base event receives the new name,
 * so OldName is the only place the previous name survives.
 */
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplateFolders.Events;

public class ReportTemplateFolderNameChangedEvent : ReportingDomainEvent
{
	public string OldName { get; init; } = null!;

	public string NewName { get; init; } = null!;

	[System.Text.Json.Serialization.JsonConstructor]
	private ReportTemplateFolderNameChangedEvent() { }

	public ReportTemplateFolderNameChangedEvent(Guid id, string oldName, string newName)
	: base(EntityType.ReportTemplateFolder, EventName.ReportTemplateFolderNameChanged, id, newName)
	{
		OldName = oldName;
		NewName = newName;
	}
}
