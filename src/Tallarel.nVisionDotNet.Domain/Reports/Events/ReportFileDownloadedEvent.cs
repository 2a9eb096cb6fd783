/*
 * Records a download of a report's file by id and name, with an optional LastModifiedBy id that
 * can only be set during initialization.
 */
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.EventLogs;

namespace Tallarel.nVisionDotNet.Domain.Reports.Events;

public class ReportFileDownloadedEvent : ReportingDomainEvent
{
    public int? LastModifiedBy { get; init; }

    [System.Text.Json.Serialization.JsonConstructor]
	private ReportFileDownloadedEvent() { }

	public ReportFileDownloadedEvent(Guid id, string name)
	 : base(EntityType.Report, EventName.ReportFileDownloaded, id, name)
	{ }
}
