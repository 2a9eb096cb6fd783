/*
 * Records that generation of a report started, carrying the report id, a name and an optional
 * LastModifiedBy id that is set only during initialization.
 */
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.Reports.Events;

public class ReportGenerationStartedEvent : ReportingDomainEvent
{
	 public int? LastModifiedBy { get; init; }

    [System.Text.Json.Serialization.JsonConstructor]
	private ReportGenerationStartedEvent() { }

	public ReportGenerationStartedEvent(Guid id, string name)
	 : base(EntityType.Report, EventName.ReportGenerationStarted, id, name)
	{ }
}
