using System;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;

public class ReportFrequencyDto
{
    public required ReportScheduleFrequency Frequency { get; init; }
    public required TimeOnly TimeOfDay { get; init; }
    public ScheduleDayOfWeek? DayOfWeek { get; init; }
    public int? DayOfMonth { get; init; }
    public bool IsLastDayOfMonth { get; init; }
}
