/*
 * Records a failed report generation; the error text and LastModifiedBy are init-only, so they are
 * supplied in an object initializer next to the constructor's id and name.
 */
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.Reports.Events;

public class ReportGenerationFailedEvent : ReportingDomainEvent
{
	public string ErrorMessage { get; init; } = null!;
    public int? LastModifiedBy { get; init; }

    [System.Text.Json.Serialization.JsonConstructor]
	private ReportGenerationFailedEvent() { }

	public ReportGenerationFailedEvent(Guid id, string name)
	 : base(EntityType.Report, EventName.ReportGenerationFailed, id, name)
	{ }
}
