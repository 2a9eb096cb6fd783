/*
 * Supplies one cron expression for each of six background job runners, setting when the cleaners,
 * absence watcher, automations and statistics run.
 */
namespace Tallarel.Helpdesk.Handlers.Jobs
{
    public interface ISchedulerConfig
    {
        string NotificationCleanerRunnerCronExpression { get; }
        string EventCleanerRunnerCronExpression { get; }
        string FileCleanerRunnerCronExpression { get; }
        string AbsenceEventWatcherRunnerCronExpression { get; }
        string AutomationsRunnerCronExpression { get; }
        string StatisticsRunnerCronExpression { get; }
    }
}
