/*
 * Deletes completed command rows whose finish time is before a cutoff, one bounded batch per call,
 * for the module named after the given DbContext type.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching;

public sealed class CommandOutboxCleaner<TDbContext>(TDbContext dbContext) : ICommandOutboxCleaner
    where TDbContext : DbContext
{
    private readonly TDbContext _dbContext = dbContext;

    public string ModuleName { get; } = ModuleNameProvider.GetModuleName(typeof(TDbContext));

    public Task<int> PurgeExpiredBatchAsync(DateTime cutoffUtc, int batchSize, CancellationToken cancellationToken)
    {
        // This stays an unexecuted query, so the ID selection becomes a subquery of the single
        // DELETE below. Ordering by Id makes each batch the lowest qualifying IDs.
        var idsToDelete = _dbContext.Set<CommandRow>()
            .Where(row => row.CommandStatus == MessageStatus.Completed
                          && row.FinishedAt < cutoffUtc)
            .OrderBy(row => row.Id)
            .Take(batchSize)
            .Select(row => row.Id);

        // Returns the number of rows deleted, and 0 when no qualifying row is left.
        return _dbContext.Set<CommandRow>()
            .Where(row => idsToDelete.Contains(row.Id))
            .ExecuteDeleteAsync(cancellationToken);
    }
}
