/*
 * Flushes the pending-message queue in two steps that share state on this instance.
 * EnqueueMessagesAsync writes pending command rows to the external message context and remembers
 * their partition keys. NotifySavedChangesAsync then reports those keys to the module command
 * manager and publishes queued in-memory commands. Keys are reported only if EnqueueMessagesAsync
 * ran first.
 */
using Tallarel.nVisionDotNet.Common.App.DataAccess;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Messaging;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging;

internal class PendingMessageManager : IPendingMessageManager
{
    private readonly IPendingMessageQueue _pendingMessageQueue;
    private readonly IExternalMessageContext _externalMessageContext;
    private readonly IModuleCommandManager _moduleCommandManager;
    private readonly IInMemoryCommandPublisher _inMemoryCommandPublisher;
    
    /// <summary>
    /// Removes duplicate keys across enqueue calls: rows keyed A, A, B lead to one notification
    /// listing A and B.
    /// </summary>
    private readonly HashSet<string> _pendingPartitionKeys = new();
    private bool _hasEnqueuedCommands;

    public PendingMessageManager(IPendingMessageQueue pendingMessageQueue,
        IExternalMessageContext externalMessageContext, IModuleCommandManager moduleCommandManager,
        IInMemoryCommandPublisher inMemoryCommandPublisher)
    {
        _pendingMessageQueue = pendingMessageQueue;
        _externalMessageContext = externalMessageContext;
        _moduleCommandManager = moduleCommandManager;
        _inMemoryCommandPublisher = inMemoryCommandPublisher;
    }

    public async Task EnqueueMessagesAsync(CancellationToken cancellationToken = default)
    {
        var commandRows = _pendingMessageQueue.GetPendingCommands();

        if (commandRows.Any())
        {
            await _externalMessageContext.EnqueueCommandsAsync(commandRows, cancellationToken);
            // The queue is cleared only after the enqueue call returns, so a failure leaves the
            // rows in the queue.
            _pendingMessageQueue.ClearPendingCommands();

            foreach (var commandRow in commandRows)
            {
                _pendingPartitionKeys.Add(commandRow.PartitionKey);
            }

            // This flag stays set across repeated enqueue calls until the next notification resets
            // it.
            _hasEnqueuedCommands = true;
        }
    }

    public async Task NotifySavedChangesAsync()
    {
        if (_hasEnqueuedCommands)
        {
            _moduleCommandManager.NotifyNewCommands(_pendingPartitionKeys.ToList());
            _pendingPartitionKeys.Clear();
            
            _hasEnqueuedCommands = false;
        }
        
        var pendingCommands = _pendingMessageQueue.GetPendingInMemoryCommands();

        if (pendingCommands.Any())
        {
            await _inMemoryCommandPublisher.PublishAsync(pendingCommands);
            // As with command rows, in-memory commands leave the queue only once publishing has
            // completed.
            _pendingMessageQueue.ClearPendingInMemoryCommands();
        }
    }
}
