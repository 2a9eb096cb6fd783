/*
 * Event payload listing recipients removed from a schedule; it defaults to an empty recipient
 * instance.
 */
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportSchedules;

public class ReportScheduleRecipientsRemovedEventDto : IDomainEventDto
{
    public ReportRecipientDto RemovedRecipients { get; set; } = new();
}
