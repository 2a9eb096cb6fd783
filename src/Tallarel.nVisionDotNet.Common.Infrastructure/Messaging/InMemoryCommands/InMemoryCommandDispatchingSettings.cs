/*
 * Options shared by both dispatchers and the retry path: on/off switch, concurrency limits for
 * processing and for waiting retries, retry count and delay, and per-command timeout.
 */
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands;

public class InMemoryCommandDispatchingSettings
{
    public bool IsEnabled { get; set; } = true;
    public int MaxDegreeOfParallelism { get; set; } = 5;
    public int MaxDegreeOfWaitingForRetryParallelism { get; set; } = 10;
    public int MaxRetryCount { get; set; } = 3;
    public TimeSpan RetryDelay { get; set; } = TimeSpan.FromSeconds(1);
    public TimeSpan CommandTimeout { get; set; } = TimeSpan.FromMinutes(10);
}
