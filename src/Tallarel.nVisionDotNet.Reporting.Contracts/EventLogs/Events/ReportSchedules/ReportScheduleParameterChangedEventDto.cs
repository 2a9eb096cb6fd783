/*
 * Event payload holding a schedule's whole parameter collections before and after a change; both
 * are required and exposed read-only.
 */
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportSchedules;

public class ReportScheduleParameterChangedEventDto : IDomainEventDto
{
    public required IReadOnlyCollection<ReportParameterDto> OldParameters { get; init; }
    public required IReadOnlyCollection<ReportParameterDto> NewParameters { get; init; }
}
