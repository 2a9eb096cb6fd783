/*
 * Buffers outgoing commands and in-memory command tasks in two separate lists, dropping any repeat
 * of an already buffered CommandId. Callers append, read a snapshot and clear afterwards, and the
 * order of first appends is kept.
 */
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging;

internal class PendingMessageQueue : IPendingMessageQueue
{
    private readonly HashSet<Guid> _pendingCommandIds = [];
    private readonly List<CommandRow> _pendingCommands = [];
    private readonly HashSet<Guid> _pendingInMemoryCommandIds = [];
    private readonly List<InMemoryCommandTask> _pendingInMemoryCommandTasks = [];

    #region Commands

    public void AppendCommand(CommandRow commandRow)
    {
        ArgumentNullException.ThrowIfNull(commandRow, nameof(commandRow));

        // HashSet.Add returns false for a known id, so only the first row per id is kept:
        // appending A, B, A leaves [A, B].
        if (_pendingCommandIds.Add(commandRow.CommandId))
        {
            _pendingCommands.Add(commandRow);
        }
    }

    /// <summary>
    /// The spread builds a new collection, so later appends or clears don't change what a caller
    /// already received.
    /// </summary>
    public IReadOnlyCollection<CommandRow> GetPendingCommands() => [.. _pendingCommands];

    public void ClearPendingCommands()
    {
        _pendingCommandIds.Clear();
        _pendingCommands.Clear();
    }

    #endregion Commands

    #region InMemoryCommands

    public void AppendInMemoryCommand(InMemoryCommandTask inMemoryCommandTask)
    {
        ArgumentNullException.ThrowIfNull(inMemoryCommandTask, nameof(inMemoryCommandTask));

        if (_pendingInMemoryCommandIds.Add(inMemoryCommandTask.CommandId))
        {
            _pendingInMemoryCommandTasks.Add(inMemoryCommandTask);
        }
    }

    public IReadOnlyCollection<InMemoryCommandTask> GetPendingInMemoryCommands() => [.. _pendingInMemoryCommandTasks];

    public void ClearPendingInMemoryCommands()
    {
        // Clearing the id set too lets the same ids be appended again afterwards.
        _pendingInMemoryCommandIds.Clear();
        _pendingInMemoryCommandTasks.Clear();
    }

    #endregion InMemoryCommands
}
