/*
 * Bundles a finished run's outcome, failure and conflict counts, backoff time and non-transient
 * flag.
 */
namespace Tallarel.nVisionDotNet.Scheduling.Infrastructure.Runner;

using Tallarel.nVisionDotNet.Scheduling.App;

internal readonly record struct Completion(
    JobOutcome Outcome,
    int Failures,
    int Conflicts,
    DateTimeOffset? BackoffUntil,
    bool NonTransient);
