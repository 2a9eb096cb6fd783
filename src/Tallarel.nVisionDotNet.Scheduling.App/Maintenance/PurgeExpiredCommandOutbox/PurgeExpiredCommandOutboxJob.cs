/*
 * Deletes expired commands from each module's outbox. One cutoff, now minus Retention, is computed
 * per run and shared by all cleaners. Each cleaner is then called repeatedly with BatchSize until
 * a call deletes nothing, and its total is logged.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Tallarel.nVisionDotNet.Common.App.Messaging;

namespace Tallarel.nVisionDotNet.Scheduling.App.Maintenance.PurgeExpiredCommandOutbox;

/// <summary>
/// Read from the job's entry under JobRunnerSettings:Jobs.
/// </summary>
public sealed class CommandOutboxCleanupSettings
{
    public TimeSpan Retention { get; set; } = TimeSpan.FromDays(7);
    public int BatchSize { get; set; } = 1000;
}

/// <summary>
/// Deletes the completed commands that finished before the retention period, module by module, in
/// batches.
/// </summary>
public sealed class PurgeExpiredCommandOutboxJob(
    IEnumerable<ICommandOutboxCleaner> cleaners,
    IOptions<CommandOutboxCleanupSettings> settings,
    TimeProvider time,
    ILogger<PurgeExpiredCommandOutboxJob> logger) : ICronJob
{
    public async Task<JobResult> ExecuteAsync(CancellationToken cancellationToken)
    {
        var cutoffUtc = time.GetUtcNow().UtcDateTime - settings.Value.Retention;
        // Cleaners run one after another; an exception from one stops the rest for this run.
        foreach (var cleaner in cleaners)
        {
            var total = 0;
            int deleted;
            do
            {
                // With 2500 expired rows and BatchSize 1000, the calls delete 1000, 1000, 500 and
                // 0, so four calls and a logged total of 2500.
                deleted = await cleaner.PurgeExpiredBatchAsync(cutoffUtc, settings.Value.BatchSize, cancellationToken);
                total += deleted;
            } while (deleted > 0);

            logger.LogInformation("Purged {Count} completed commands finished before {Cutoff:u} from the {Module} outbox.",
                total, cutoffUtc, cleaner.ModuleName);
        }

        return JobResult.Completed;
    }
}
