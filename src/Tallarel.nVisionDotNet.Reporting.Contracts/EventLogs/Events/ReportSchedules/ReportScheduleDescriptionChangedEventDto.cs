/*
 * Event payload for a schedule description change; either side may be null, for example when a
 * description is cleared.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportSchedules;

public class ReportScheduleDescriptionChangedEventDto : IDomainEventDto
{
    public string? OldDescription { get; init; }
    public string? NewDescription { get; init; }
}
