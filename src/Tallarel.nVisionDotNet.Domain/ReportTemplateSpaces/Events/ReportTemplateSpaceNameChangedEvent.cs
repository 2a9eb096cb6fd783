/*
 * Records a report template space rename with old and new names; the base event gets the new name,
 * leaving OldName as the only record of the previous one.
 */
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.Events;

public class ReportTemplateSpaceNameChangedEvent : ReportingDomainEvent
{
	public string OldName { get; init; } = null!;

	public string NewName { get; init; } = null!;

	[System.Text.Json.Serialization.JsonConstructor]
	private ReportTemplateSpaceNameChangedEvent() { }

	public ReportTemplateSpaceNameChangedEvent(Guid id, string oldName, string newName)
	 : base(EntityType.ReportTemplateSpace, EventName.ReportTemplateSpaceNameChanged, id, newName)
	{
		OldName = oldName;
		NewName = newName;
	}
}
