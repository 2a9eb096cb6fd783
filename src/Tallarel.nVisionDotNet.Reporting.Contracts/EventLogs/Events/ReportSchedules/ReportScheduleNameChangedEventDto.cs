/*
 * Event payload for a schedule rename; unlike the other rename payloads here, both names are
 * nullable.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportSchedules;

public class ReportScheduleNameChangedEventDto : IDomainEventDto
{
    public string? OldName { get; init; }
    public string? NewName { get; init; }
}
