namespace Tallarel.Helpdesk.Scheduler
{
    /// <summary>
    /// Trigger priorities of the scheduled jobs: of triggers due at the same moment, the higher
    /// priority fires first.
    /// </summary>
    public interface IDbSchedulerConfig
    {
        int FreeWorkDayEndedJobPriority { get; }
        int FreeWorkDayStartedJobPriority { get; }
        int MetricOverRunJobPriority { get; }
        int WeekWorkDayEndedJobPriority { get; }
        int WeekWorkDayStartedJobPriority { get; }
    }
}
