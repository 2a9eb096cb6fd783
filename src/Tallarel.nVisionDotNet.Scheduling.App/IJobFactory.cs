namespace Tallarel.nVisionDotNet.Scheduling.App;

/// <summary>
/// Tells the job runner which jobs are due now and when it should ask again.
/// </summary>
public interface IJobFactory
{
    /// <summary>
    /// Unique among the factories; with a job's key it names a running job.
    /// </summary>
    string Name { get; }

    Task<JobPlan> PlanAsync(DateTimeOffset now, CancellationToken cancellationToken);
}

/// <summary>
/// The jobs due now, and the next time something becomes due (null: nothing planned).
/// </summary>
public sealed record JobPlan(IReadOnlyCollection<DueJob> DueJobs, DateTimeOffset? NextDueTime)
{
    public static JobPlan Empty { get; } = new([], null);
}

/// <summary>
/// One run of a job, executed in a scope of its own; a null timeout takes the runner's default.
/// </summary>
public sealed record DueJob(
    string Key,
    Func<IServiceProvider, CancellationToken, Task<JobResult>> ExecuteAsync,
    TimeSpan? Timeout = null);

/// <summary>
/// A completed run, or one that is not ready yet and asks to be retried after a delay.
/// </summary>
public sealed record JobResult(bool IsCompleted, TimeSpan? RetryAfter)
{
    public static JobResult Completed { get; } = new(true, null);

    public static JobResult NotReady(TimeSpan retryAfter) => new(false, retryAfter);
}

/// <summary>
/// A job run on a cron schedule (see AddCronJob).
/// </summary>
public interface ICronJob
{
    Task<JobResult> ExecuteAsync(CancellationToken cancellationToken);
}

/// <summary>
/// Wakes the job runner so it plans again before its next due time.
/// </summary>
public interface IJobRunnerSignal
{
    void Wake();
}
