/*
 * Event payload for a schedule timing change. Frequency and start date are each recorded before
 * and after as required pairs, so all four must be supplied even if only one changed.
 */
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events.ReportSchedules;

public class ReportScheduleFrequencyChangedEventDto : IDomainEventDto
{
    public required ReportFrequencyDto OldFrequency { get; init; }
    public required ReportFrequencyDto NewFrequency { get; init; }

    public required DateTime OldStartDate { get; init; }
    public required DateTime NewStartDate { get; init; }
}
