/*
 * Records a failed report email delivery. The constructor sets only id and name; ErrorMessage,
 * EmailAddressesJson and LastModifiedBy are init-only and are supplied in an object initializer.
 */
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.Reports.Events;

public class ReportDeliveryFailedEvent : ReportingDomainEvent
{
	public string ErrorMessage { get; init; } = null!;
	public string EmailAddressesJson { get; init; } = null!;
    public int? LastModifiedBy { get; init; }

    [System.Text.Json.Serialization.JsonConstructor]
	private ReportDeliveryFailedEvent() { }

	public ReportDeliveryFailedEvent(Guid id, string name)
	 : base(EntityType.Report, EventName.ReportDeliveryFailed, id, name)
	{ }
}
