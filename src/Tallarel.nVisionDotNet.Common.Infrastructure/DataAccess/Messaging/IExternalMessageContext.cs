using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Messaging;

/// <summary>
/// Adds command rows to the database context; they are persisted only when that context saves.
/// </summary>
public interface IExternalMessageContext
{
    /// <summary>
    /// Enqueues the specified collection of pending commands to the EF Core database context for further processing. 
    /// </summary>
    /// <param name="pendingCommands">The collection of pending commands to add to the database context. Each command represents an operation to be persisted. Cannot be null.</param>
    /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation before it completes.</param>
    /// <returns>A task that represents the asynchronous operation of adding commands to the database context.</returns>
    Task EnqueueCommandsAsync(IReadOnlyCollection<CommandRow> pendingCommands, CancellationToken cancellationToken = default);
}
