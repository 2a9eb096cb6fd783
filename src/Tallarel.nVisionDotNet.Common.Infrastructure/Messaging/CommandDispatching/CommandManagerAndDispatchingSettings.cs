/*
 * Holds the tunable values for pulling commands and for running them, each with a default that the
 * validators in this namespace accept.
 */
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching;

public class CommandManagerSettings
{
    public TimeSpan PullInterval { get; set; } = TimeSpan.FromSeconds(10);
    public TimeSpan BackoffPullDelay { get; set; } = TimeSpan.FromSeconds(1);
    public TimeSpan StartupPullDelay { get; set; } = TimeSpan.FromSeconds(5);
    public TimeSpan CommandReservationTime { get; set; } = TimeSpan.FromSeconds(60);
    public TimeSpan ReenqueueStaleCommandsInterval { get; set; } = TimeSpan.FromSeconds(60);
    public TimeSpan GracefulShutdownTimeout { get; set; } = TimeSpan.FromSeconds(15);
    public int PerPartitionLimit { get; set; } = 10;
    public int PullBatchSize { get; set; } = 30;
    public int PullThreshold { get; set; } = 5;
    public int MaxBufferSize { get; set; } = 100;
}

public class DispatchingSettings
{
    public int MaxDegreeOfParallelism { get; set; } = 5;
    public int MaxRetryCount { get; set; } = 3;
    public TimeSpan RetryDelay { get; set; } = TimeSpan.FromSeconds(1);
    /// <summary>
    /// With these defaults, an attempt's timeout token fires after 30 minutes. The timeout task is
    /// then cancelled at 30 minutes 15 seconds unless an outcome is reported within the 15 second
    /// grace period.
    /// </summary>
    public TimeSpan CommandTimeout { get; set; } = TimeSpan.FromMinutes(30);
    public TimeSpan GracefulCommandTimeout { get; set; } = TimeSpan.FromSeconds(15);
}
