using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging;

/// <summary>
/// Holds database commands and in-memory commands in separate lists, each read and cleared on its
/// own.
/// </summary>
public interface IPendingMessageQueue
{
    /// <summary>
    /// Adds a command to the pending message queue for further processing.
    /// </summary>
    /// <param name="commandRow">Row representing the command with metadata used in the CommandOutbox.</param>
    void AppendCommand(CommandRow commandRow);

    /// <summary>
    /// Retrieves a read-only collection of pending commands that are waiting for further processing.
    /// </summary>
    /// <returns>Read-only collection of pending commands.</returns>
    IReadOnlyCollection<CommandRow> GetPendingCommands();

    /// <summary>
    /// Clears all pending commands from the queue, used when all commands have been processed.
    /// </summary>
    void ClearPendingCommands();

    /// <summary>
    /// Adds a task to the pending message queue for further processing.
    /// </summary>
    /// <param name="inMemoryCommandTask">Row representing the command with metadata used in the CommandOutbox.</param>
    void AppendInMemoryCommand(InMemoryCommandTask inMemoryCommandTask);

    /// <summary>
    /// Retrieves a read-only collection of pending tasks that are waiting for further processing.
    /// </summary>
    /// <returns>Read-only collection of pending tasks.</returns>
    IReadOnlyCollection<InMemoryCommandTask> GetPendingInMemoryCommands();

    /// <summary>
    /// Clears all pending tasks from the queue, used when all tasks have been processed.
    /// </summary>
    void ClearPendingInMemoryCommands();
}
