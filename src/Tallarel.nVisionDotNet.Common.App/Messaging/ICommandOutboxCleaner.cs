/*
 * Purges a batch of expired command-outbox entries for one named module.
 */
namespace Tallarel.nVisionDotNet.Common.App.Messaging;

public interface ICommandOutboxCleaner
{
    string ModuleName { get; }

    Task<int> PurgeExpiredBatchAsync(DateTime cutoffUtc, int batchSize, CancellationToken cancellationToken);
}
