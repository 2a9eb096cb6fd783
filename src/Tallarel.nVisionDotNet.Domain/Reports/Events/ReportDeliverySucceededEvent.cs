/*
 * Records a successful report delivery; the recipients JSON and the LastModifiedBy id are
 * init-only extras supplied next to the constructor's id and name.
 */
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.Reports.Events;

public class ReportDeliverySucceededEvent : ReportingDomainEvent
{
	public string EmailAddressesJson { get; init; } = null!;
    public int? LastModifiedBy { get; init; }

    [System.Text.Json.Serialization.JsonConstructor]
	private ReportDeliverySucceededEvent() { }

	public ReportDeliverySucceededEvent(Guid id, string name)
	 : base(EntityType.Report, EventName.ReportDeliverySucceeded, id, name)
	{ }
}
