/*
 * Records the creation of a report, linking its id to the template it was made from; a null name
 * is passed to the base event.
 */
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.Reports.Events;

public class ReportCreatedEvent : ReportingDomainEvent
{
	public Guid ReportTemplateId { get; init; }

	[System.Text.Json.Serialization.JsonConstructor]
	private ReportCreatedEvent() { }

	public ReportCreatedEvent(Guid id, Guid reportTemplateId) : base(EntityType.Report, EventName.ReportCreated, id, null)
	{
		ReportTemplateId = reportTemplateId;
	}
}
