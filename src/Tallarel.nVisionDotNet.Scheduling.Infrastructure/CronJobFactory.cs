/*
 * Adapts a cron-scheduled job type to the job factory interface. The constructor takes the cron
 * and timeout from settings when a job name matches, and otherwise uses the defaults. PlanAsync
 * reports the job as due once its stored due time has passed. ExecuteAsync moves that due time
 * forward only after a completed run. One lock guards the due time, which planning and execution
 * share.
 */
using Tallarel.nVisionDotNet.Scheduling.App;
using Microsoft.Extensions.DependencyInjection;
using System.Linq;

namespace Tallarel.nVisionDotNet.Scheduling.Infrastructure;

internal sealed class CronJobFactory<TJob> : IJobFactory where TJob : ICronJob
{
    private readonly CronSchedule _schedule;
    private readonly TimeProvider _time;
    private readonly Lock _lock = new();
    private readonly DueJob _dueJob;
    private bool _initialized;
    private DateTimeOffset? _nextDueTime;

    public CronJobFactory(
        string name,
        string defaultCron,
        TimeSpan? defaultTimeout,
        JobRunnerSettings settings,
        TimeProvider time)
    {
        // With no matching key, FirstOrDefault returns a default pair whose Value is null, so the
        // defaults apply.
        var jobSettings = settings.Jobs.FirstOrDefault(x => string.Equals(x.Key, name, StringComparison.OrdinalIgnoreCase)).Value;
        Name = name;
        _schedule = CronSchedule.Parse(jobSettings?.Cron ?? defaultCron);
        _time = time;
        _dueJob = new DueJob(
            name,
            ExecuteAsync,
            jobSettings?.Timeout ?? defaultTimeout);
    }

    public string Name { get; }

    public Task<JobPlan> PlanAsync(DateTimeOffset now, CancellationToken cancellationToken)
    {
        using (_lock.EnterScope())
        {
            if (!_initialized)
            {
                // The first due time is measured from the first plan's now, not from construction.
                _nextDueTime = _schedule.GetNextOccurrence(now);
                _initialized = true;
            }

            // A null due time means the schedule yields no next occurrence, so nothing is planned.
            if (_nextDueTime is not { } nextDueTime)
                return Task.FromResult(JobPlan.Empty);

            return Task.FromResult(nextDueTime <= now
                ? new JobPlan([_dueJob], nextDueTime)
                : new JobPlan([], nextDueTime));
        }
    }

    private async Task<JobResult> ExecuteAsync(IServiceProvider serviceProvider, CancellationToken cancellationToken)
    {
        var result = await serviceProvider.GetRequiredService<TJob>().ExecuteAsync(cancellationToken);
        // An incomplete result leaves the due time unchanged, so the next plan reports the job as
        // due again.
        if (result.IsCompleted)
            using (_lock.EnterScope())
                _nextDueTime = _schedule.GetNextOccurrence(_time.GetUtcNow());
        return result;
    }
}
