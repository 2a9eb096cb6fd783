/*
 * Records a change in a report template space's visibility, storing the previous and the new
 * ReportTemplateSpaceVisibility next to the space id and name given to the base event. Both values
 * are init-only, set by the public constructor or during JSON deserialization.
 */
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces.Events;

public class ReportTemplateSpaceVisibilityChangedEvent : ReportingDomainEvent
{
	public ReportTemplateSpaceVisibility OldVisibility { get; init; }

	public ReportTemplateSpaceVisibility NewVisibility { get; init; }

	[System.Text.Json.Serialization.JsonConstructor]
	private ReportTemplateSpaceVisibilityChangedEvent() { }

	public ReportTemplateSpaceVisibilityChangedEvent(Guid id, string name, ReportTemplateSpaceVisibility oldVisibility, 
		ReportTemplateSpaceVisibility newVisibility)
	 : base(EntityType.ReportTemplateSpace, EventName.ReportTemplateSpaceVisibilityChanged, id, name)
	{
		OldVisibility = oldVisibility;
		NewVisibility = newVisibility;
	}
}
