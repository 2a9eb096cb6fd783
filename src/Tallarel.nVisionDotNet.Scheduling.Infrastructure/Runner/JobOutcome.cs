/*
 * Lists the possible results of a single job run.
 */
namespace Tallarel.nVisionDotNet.Scheduling.Infrastructure.Runner;

internal enum JobOutcome
{
    Completed,
    NotReady,
    CancelledByShutdown,
    Conflict,
    Failed,
}
