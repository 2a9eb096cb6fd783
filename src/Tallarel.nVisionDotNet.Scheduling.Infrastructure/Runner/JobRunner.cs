/*
 * Runs a hosted loop that asks each registered job factory which jobs are due, starts them on the
 * thread pool up to a concurrency limit, and sleeps until the earliest next due time or a wake
 * signal. Each job is tracked by a factory-qualified key, so the same key never runs twice at
 * once. Per-key backoff records delay retries after conflicts, failures or not-ready results. The
 * running tasks, backoffs and slot count are shared by the loop and the job tasks and are only
 * touched under one lock. Finished jobs and released slots wake the loop so it replans promptly,
 * and on shutdown it waits a bounded time for jobs still running.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions;
using Tallarel.nVisionDotNet.Scheduling.App;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Scheduling.Infrastructure.Runner;

internal sealed class JobRunner : BackgroundService
{
    private readonly Lock _lock = new();
    private readonly IJobFactory[] _factories;
    private readonly Dictionary<string, Task> _running = new(); // key = "{factory}:{job}"
    /// <summary>
    /// Per-key retry state, keyed like _running. An entry lasts until a Completed outcome removes
    /// it, so failure and conflict counts carry over between runs.
    /// </summary>
    private readonly Dictionary<string, KeyBackoff> _backoffs = new();
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly JobRunnerSignal _signal;
    private readonly JobRunnerSettings _settings;
    private readonly TimeProvider _time;
    private readonly ILogger<JobRunner> _logger;
    private readonly JobRunnerTimings _timings;

    // Occupied slot = Task.Run started and not yet finished (or abandoned after its timeout).
    private int _occupiedSlots;

    public JobRunner(IEnumerable<IJobFactory> factories, IServiceScopeFactory scopeFactory, JobRunnerSignal signal,
        IOptions<JobRunnerSettings> options, TimeProvider time, ILogger<JobRunner> logger)
        : this(factories, scopeFactory, signal, options.Value, time, logger, JobRunnerTimings.Default)
    {
    }

    /// <summary>
    /// Lets timings be supplied directly; the public constructor passes JobRunnerTimings.Default.
    /// </summary>
    internal JobRunner(IEnumerable<IJobFactory> factories, IServiceScopeFactory scopeFactory, JobRunnerSignal signal,
        JobRunnerSettings settings,
        TimeProvider time, ILogger<JobRunner> logger, JobRunnerTimings timings)
    {
        // Copied to an array so the injected sequence is enumerated once and can be indexed and
        // counted cheaply.
        _factories = [.. factories];
        _scopeFactory = scopeFactory;
        _signal = signal;
        _settings = settings;
        _time = time;
        _logger = logger;
        _timings = timings;
    }

    internal int OccupiedSlots
    {
        get
        {
            using var scope = _lock.EnterScope();
            return _occupiedSlots;
        }
    }

    // Fails fast if the app is misconfigured (two factories with the same Name would make job keys collide
    // and their backoffs interleave).
    public override Task StartAsync(CancellationToken cancellationToken)
    {
        // Names are grouped case-insensitively, so "Sync" and "sync" also count as duplicates.
        var errors = _settings.Validate().ToList();
        errors.AddRange(_factories
            .GroupBy(x => x.Name, StringComparer.OrdinalIgnoreCase)
            .Where(x => x.Count() > 1)
            .Select(x => $"Duplicate job factory name '{x.Key}'."));
        if (errors.Count > 0)
            throw new InvalidOperationException($"Invalid JobRunnerSettings: {string.Join(" ", errors)}");
        // Returning without base.StartAsync means ExecuteAsync never runs.
        if (!_settings.IsEnabled)
        {
            _logger.LogInformation("Job runner disabled.");
            return Task.CompletedTask;
        }

        return base.StartAsync(cancellationToken);
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        _logger.LogInformation("Job runner started with {FactoryCount} job factories ({Factories}), max concurrency {MaxConcurrency}.",
            _factories.Length, string.Join(", ", _factories.Select(x => x.Name)), _settings.MaxConcurrency);
        try
        {
            if (_timings.MaxStartDelay > TimeSpan.Zero)
            {
                // Picks a random delay between zero and MaxStartDelay; for example, 10 minutes
                // times 0.3 gives 3 minutes before the first plan.
                var startDelay = _timings.MaxStartDelay * Random.Shared.NextDouble();
                _logger.LogInformation("Job runner delaying first run by {StartDelay}.", startDelay);
                await Task.Delay(startDelay, _time, stoppingToken);
            }

            while (!stoppingToken.IsCancellationRequested)
            {
                var now = _time.GetUtcNow();
                // MaxSleep caps the sleep; any factory or backoff with an earlier time lowers it.
                var wakeAt = now + _timings.MaxSleep;
                foreach (var factory in _factories)
                {
                    // Factories are planned one after another with the same 'now', so one slow
                    // PlanAsync delays the rest.
                    var factoryWakeAt = await PlanAndStartAsync(factory, now, stoppingToken);
                    if (factoryWakeAt is { } due && due < wakeAt) wakeAt = due;
                }

                await WaitAsync(wakeAt - now, stoppingToken);
            }
        }
        catch (OperationCanceledException) when (stoppingToken.IsCancellationRequested) { }
        catch (Exception ex)
        {
            _logger.LogCritical(ex, "Job runner loop failed; no more jobs will be run until restart.");
        }
        finally
        {
            // Runs after a normal stop or a loop failure alike, so started jobs are still
            // observed.
            await WaitForRunningJobsAsync();
        }
    }

    private async Task<DateTimeOffset?> PlanAndStartAsync(IJobFactory factory, DateTimeOffset now, CancellationToken stoppingToken)
    {
        JobPlan plan;
        try
        {
            plan = await factory.PlanAsync(now, stoppingToken);
        }
        catch (OperationCanceledException) when (stoppingToken.IsCancellationRequested)
        {
            // Shutdown cancellation propagates to end the loop; other failures of one factory must
            // not stop the others.
            throw;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Job factory {JobFactory} failed to plan jobs.", factory.Name);
            // Null means this factory sets no earlier wake time, so it is replanned after MaxSleep
            // or on the next wake.
            return null;
        }

        // Clamp NextDueTime at now: passing tick resolution or a buggy factory can land an equal or earlier time,
        // which would make the WaitAsync(TimeSpan.Zero) loop busy-wait until the job leaves the plan.
        var nextDue = plan.NextDueTime is { } due && due > now ? due : (DateTimeOffset?)null;
        foreach (var job in plan.DueJobs)
        {
            var key = factory.Name + ":" + job.Key;
            using (_lock.EnterScope())
            {
                // A key still running is skipped without setting a wake time; its completion calls
                // Wake instead.
                if (_running.ContainsKey(key)) continue;
                // A key in backoff pulls the wake time forward to its Until. For example, with now
                // at 10:00, plan due at 10:05 and backoff until 10:02, nextDue becomes 10:02.
                if (_backoffs.TryGetValue(key, out var backoff) && backoff.Until > now)
                {
                    if (nextDue is null || backoff.Until < nextDue) nextDue = backoff.Until;
                    continue;
                }

                // Jobs later in this plan are not examined, including their backoff times; a freed
                // slot calls Wake so they are reconsidered.
                if (_occupiedSlots >= _settings.MaxConcurrency) break; // wait for a slot; 'now' stays in the plan
                _occupiedSlots++;
                // The entry is added while the lock is held, so Complete, which removes it under
                // the same lock, cannot run before it exists. CancellationToken.None ensures the
                // lambda always starts, so the slot taken above is always released.
                _running[key] = Task.Run(() => RunJobAsync(key, factory.Name, job, stoppingToken), CancellationToken.None);
            }
        }

        return nextDue;
    }

    private async Task RunJobAsync(string key, string factoryName, DueJob job, CancellationToken stoppingToken)
    {
        using var _ = _logger.BeginScope(new Dictionary<string, object>
        {
            ["JobFactory"] = factoryName,
            ["JobKey"] = job.Key,
            ["JobStartedAt"] = _time.GetUtcNow(),
        });
        // A per-job timeout overrides the configured default.
        var timeout = job.Timeout ?? _settings.DefaultTimeout;
        var startedAt = _time.GetTimestamp();
        var abandoned = false;
        Exception? error = null;
        TimeSpan? retryAfter = null;
        var outcome = JobOutcome.Failed;
        try
        {
            // Cancels on shutdown or once the timeout elapses, whichever comes first.
            using var jobCts = CancellationTokenSource.CreateLinkedTokenSource(stoppingToken);
            jobCts.CancelAfter(timeout);
            // Start the job in a scope before any abandonment logic, so Execute's synchronous prefix
            // and DI resolution errors cannot bypass the timeout or the slot.
            var execution = ExecuteInScopeAsync(job, jobCts.Token);

            using (var abandonCts = new CancellationTokenSource())
            {
                // Gives the job AbandonMargin beyond its timeout to honour cancellation; for
                // example, 5 minutes plus 30 seconds before abandonment.
                var abandonDelay = Task.Delay(timeout + _timings.AbandonMargin, _time, abandonCts.Token);
                // Abandoning frees the concurrency slot, but the key stays in _running until the
                // job really ends, so it cannot start twice.
                if (await Task.WhenAny(execution, abandonDelay) != execution)
                {
                    abandoned = true; // e.g. an uninterruptible HttpClient call; the job still finishes in the background
                    _logger.LogWarning("Job exceeded its timeout of {Timeout} and ignored cancellation; releasing its slot, the key stays busy until it finishes.", timeout);
                    ReleaseSlot();
                }

                // Stops the abandonment timer when the job finished first.
                await abandonCts.CancelAsync();
            }

            try
            {
                // After abandonment this can still wait a long time; only the outcome reporting is
                // delayed by that.
                var result = await execution;
                retryAfter = result.RetryAfter;
                // Complete reads RetryAfter for NotReady results without a null check, so a
                // not-completed result must carry one.
                outcome = result.IsCompleted ? JobOutcome.Completed : JobOutcome.NotReady;
            }
            catch (OperationCanceledException) when (stoppingToken.IsCancellationRequested)
            {
                // Checked before the timeout filter, so cancellation during shutdown counts as
                // shutdown even if the timeout has also fired.
                outcome = JobOutcome.CancelledByShutdown;
            }
            catch (OperationCanceledException ex) when (jobCts.IsCancellationRequested)
            {
                // Reported as a failure with a TimeoutException so it gets normal failure backoff.
                outcome = JobOutcome.Failed;
                error = new TimeoutException($"Job timed out after {timeout}.", ex);
            }
            catch (Exception ex)
            {
                // Concurrency conflicts get their own short retry path in Complete instead of
                // failure backoff.
                outcome = ex.IsConcurrencyConflict() ? JobOutcome.Conflict : JobOutcome.Failed;
                error = ex;
            }
        }
        catch (Exception ex)
        {
            // jobCts creation (or a scheduler-level fault) failed before the job could start; the slot must be released.
            outcome = JobOutcome.Failed;
            error = ex;
        }

        var duration = _time.GetElapsedTime(startedAt);
        // Updates shared state first; the logging below uses the outcome Complete returns, which
        // may turn a conflict into a failure.
        var completion = Complete(key, abandoned, outcome, error, retryAfter);
        switch (completion.Outcome)
        {
            case JobOutcome.Completed:
                _logger.LogInformation("Job completed in {Duration}.", duration);
                break;
            case JobOutcome.NotReady:
                _logger.LogInformation("Job not ready after {Duration}; retrying after {RetryAfter}.", duration, retryAfter);
                break;
            case JobOutcome.CancelledByShutdown:
                _logger.LogInformation("Job cancelled by application shutdown after {Duration}.", duration);
                break;
            case JobOutcome.Conflict:
                _logger.LogInformation("Job lost a race with a concurrent change after {Duration}; retrying not earlier than {BackoffUntil} (conflict {Conflicts} of {MaxConflicts}).",
                    duration, completion.BackoffUntil, completion.Conflicts, _timings.MaxConflictRetries);
                break;
            default:
                if (completion.NonTransient)
                    _logger.LogError(error, "Job failed after {Duration} with a non-transient error (consecutive failures: {Failures}); retrying not earlier than {BackoffUntil}.",
                        duration, completion.Failures, completion.BackoffUntil);
                else
                    _logger.LogError(error, "Job failed after {Duration} (consecutive failures: {Failures}); retrying not earlier than {BackoffUntil}.",
                        duration, completion.Failures, completion.BackoffUntil);
                break;
        }

        // Wakes the loop so the freed key, slot and new backoff are taken into account at once.
        _signal.Wake();
    }

    // The factory's jobs see a DI scope and call context of their own — not the one captured when they were planned.
    private async Task<JobResult> ExecuteInScopeAsync(DueJob job, CancellationToken cancellationToken)
    {
        // The scope is disposed asynchronously after the job's task finishes, including on
        // failure.
        await using var scope = _scopeFactory.CreateAsyncScopeWithCallContext(SystemCallContext.Instance);
        return await job.ExecuteAsync(scope.ServiceProvider, cancellationToken);
    }

    /// <summary>
    /// Used only on abandonment; Complete then skips its own decrement so the slot is freed exactly
    /// once.
    /// </summary>
    private void ReleaseSlot()
    {
        using (_lock.EnterScope())
            _occupiedSlots--;
        _signal.Wake();
    }

    private Completion Complete(string key, bool abandoned, JobOutcome outcome, Exception? error, TimeSpan? retryAfter)
    {
        var now = _time.GetUtcNow();
        using var _ = _lock.EnterScope();
        _running.Remove(key);
        // An abandoned job's slot was already released in ReleaseSlot.
        if (!abandoned) _occupiedSlots--;
        // With no earlier entry, prev holds the default value and the counts start from there.
        _backoffs.TryGetValue(key, out var prev);
        var converted = false;
        if (outcome == JobOutcome.Conflict)
        {
            var conflicts = prev.Conflicts + 1;
            // For example, with MaxConflictRetries 3, conflicts 1 to 3 retry after
            // ConflictRetryDelay, and the fourth is handled as a failure that keeps its conflict
            // count. Conflicts do not raise the failure count.
            if (conflicts <= _timings.MaxConflictRetries)
            {
                var until = now + _timings.ConflictRetryDelay;
                _backoffs[key] = prev with { Until = until, Conflicts = conflicts };
                return new(JobOutcome.Conflict, prev.Failures, conflicts, until, false);
            }

            outcome = JobOutcome.Failed;
            converted = true;
            prev = prev with { Conflicts = conflicts };
        }

        switch (outcome)
        {
            case JobOutcome.Completed:
                // Success clears all retry state for the key.
                _backoffs.Remove(key);
                return new(outcome, 0, 0, null, false);
            case JobOutcome.NotReady:
            {
                var until = now + retryAfter!.Value;
                // Not-ready keeps the failure count but resets conflicts.
                _backoffs[key] = prev with { Until = until, Conflicts = 0 };
                return new(outcome, prev.Failures, 0, until, false);
            }
            case JobOutcome.CancelledByShutdown:
                return new(outcome, prev.Failures, prev.Conflicts, null, false); // next start retries the job immediately; no updated backoff
            default:
            {
                var failures = prev.Failures + 1;
                // A null error counts as transient, so it gets the stepped backoff rather than
                // BackoffMax.
                var nonTransient = error is not null && !error.IsTransient();
                // Non-transient errors wait the maximum backoff at once; others grow with the
                // consecutive failure count through GetBackoff.
                var until = now + (nonTransient ? _timings.BackoffMax : _timings.GetBackoff(failures));
                // Conflicts are kept only when too many conflicts turned into this failure; a
                // plain failure resets them.
                var conflicts = converted ? prev.Conflicts : 0;
                _backoffs[key] = prev with { Failures = failures, Until = until, Conflicts = conflicts };
                return new(JobOutcome.Failed, failures, conflicts, until, nonTransient);
            }
        }
    }

    private async Task WaitAsync(TimeSpan delay, CancellationToken stoppingToken)
    {
        // Negative delays, from a wake time already passed, become an immediate check.
        if (delay < TimeSpan.Zero) delay = TimeSpan.Zero;
        using var waitCts = CancellationTokenSource.CreateLinkedTokenSource(stoppingToken);
        var delayTask = Task.Delay(delay, _time, waitCts.Token);
        var signalTask = _signal.WaitAsync(waitCts.Token);
        // Returns on the first of timeout or wake; a wake that wins consumes the pending signal.
        await Task.WhenAny(delayTask, signalTask);
        // Cancels whichever wait is still pending so no timer or channel read outlives this call.
        await waitCts.CancelAsync();
        try
        {
            await Task.WhenAll([delayTask, signalTask]);
        }
        catch (OperationCanceledException) { } // one of the two was already noticed as cancellation; the other is awaited here
        // Turns shutdown into an exception so ExecuteAsync leaves its loop through the
        // cancellation catch.
        stoppingToken.ThrowIfCancellationRequested();
    }

    // Also covers job tasks abandoned after their timeout if they eventually return or fault; otherwise they would
    // surface as UnobservedTaskException.
    private async Task WaitForRunningJobsAsync()
    {
        Task[] running;
        using (_lock.EnterScope())
            running = [.. _running.Values];
        if (running.Length == 0) return;

        _logger.LogInformation("Waiting up to {Timeout} for {Count} running jobs.", _timings.ShutdownTimeout, running.Length);
        var all = Task.WhenAll(running);
        // The timer has no token, because shutdown cancellation has already fired by this point.
        if (await Task.WhenAny(all, Task.Delay(_timings.ShutdownTimeout, _time)) != all)
            _logger.LogWarning("Some jobs did not finish within {Timeout} of shutdown; abandoning them.", _timings.ShutdownTimeout);
    }
}
