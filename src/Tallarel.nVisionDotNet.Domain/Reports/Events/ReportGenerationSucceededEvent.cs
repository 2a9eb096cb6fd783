/*
 * Records a successful report generation with the report id, a name and an optional LastModifiedBy
 * id assigned only during object initialization.
 */
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.Reports.Events;

public class ReportGenerationSucceededEvent : ReportingDomainEvent
{
	 public int? LastModifiedBy { get; init; }

    [System.Text.Json.Serialization.JsonConstructor]
	private ReportGenerationSucceededEvent() { }

	public ReportGenerationSucceededEvent(Guid id, string name)
	 : base(EntityType.Report, EventName.ReportGenerationSucceeded, id, name)
	{ }
}
