using Microsoft.EntityFrameworkCore;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Messaging;

/// <summary>
/// Adds the command rows, enqueued, to the module's outbox table in the same save as the changes.
/// </summary>
internal sealed class ExternalMessageContext<TDbContext>(TDbContext dbContext) : IExternalMessageContext
    where TDbContext : DbContext
{
    public async Task EnqueueCommandsAsync(IReadOnlyCollection<CommandRow> pendingCommands, CancellationToken cancellationToken = default)
    {
        foreach (var commandRow in pendingCommands)
        {
            commandRow.EnqueueCommand();
        }

        await dbContext.Set<CommandRow>().AddRangeAsync(pendingCommands, cancellationToken);
    }
}
