/*
 * Holds the runner's timing limits with their defaults and computes capped exponential backoff
 * from a failure count.
 */
using System;

namespace Tallarel.nVisionDotNet.Scheduling.Infrastructure.Runner;

internal sealed record JobRunnerTimings(
    TimeSpan MaxSleep,
    TimeSpan AbandonMargin,
    TimeSpan ShutdownTimeout,
    TimeSpan BackoffBase,
    TimeSpan BackoffMax,
    TimeSpan ConflictRetryDelay,
    int MaxConflictRetries,
    TimeSpan MaxStartDelay)
{
    public static JobRunnerTimings Default { get; } = new(
        MaxSleep: TimeSpan.FromMinutes(30),
        AbandonMargin: TimeSpan.FromSeconds(10),
        ShutdownTimeout: TimeSpan.FromSeconds(10),
        BackoffBase: TimeSpan.FromSeconds(30),
        BackoffMax: TimeSpan.FromMinutes(30),
        ConflictRetryDelay: TimeSpan.FromSeconds(2),
        MaxConflictRetries: 5,
        MaxStartDelay: TimeSpan.FromSeconds(30));

    public TimeSpan GetBackoff(int failures)
    {
        // The exponent is clamped at 16 so the multiplier stays bounded before the cap applies.
        var exp = Math.Min(failures - 1, 16);
        var delay = BackoffBase * Math.Pow(2, exp);
        // With the defaults, 1 failure gives 30s and 3 give 120s, while 7 give 1920s, which is
        // capped to 30 minutes.
        return delay < BackoffMax ? delay : BackoffMax;
    }
}
