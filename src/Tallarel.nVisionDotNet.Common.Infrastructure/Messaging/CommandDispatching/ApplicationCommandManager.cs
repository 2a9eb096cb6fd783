using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Tallarel.nVisionDotNet.Common.App.Collections;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching.AsyncOperations;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching;

/// <summary>
/// Merges pending commands from every module manager into one consumer stream. At most one command
/// per partition key is handed out until its completion is reported.
/// </summary>
public class ApplicationCommandManager : IApplicationCommandManager, IDisposable
{
    private readonly ILogger<ApplicationCommandManager> _logger;
    private readonly IModuleCommandManager[] _moduleCommandManagers;
    private readonly CommandDispatchingSettings _settings;
    private CancellationTokenSource? _cancellationTokenSource;
    private Task? _backgroundCheckAvailableCommandsLoopTask;

    // lock required to perform atomically add item + check if signaled, or if wake up was requested
    private readonly Object _lock = new();

    // inform the background loop that you can check if there are commands waiting for Module Command Manager
    private readonly SemaphoreSlim _triggerCheckAvailableCommands = new(0);

    // available modules for providing commands
    private readonly LinkedList<IModuleCommandManager> _availableModuleCommandManagers = [];

    /// <summary>
    ///     Waiting consumers in FIFO order
    /// </summary>
    private readonly ConcurrentLinkedList<WaitingConsumerAsyncOperation> _waitingConsumers = new();

    /// <summary>
    /// Keyed by partition key; an entry exists from hand-out until
    /// NotifyCommandTaskProcessingCompleted, and those keys are excluded from dequeueing.
    /// </summary>
    private readonly ConcurrentDictionary<string, CommandTask> _inProgressCommandTasks = new();

    public ApplicationCommandManager(
        IEnumerable<IModuleCommandManager> moduleCommandManagers,
        ILogger<ApplicationCommandManager> logger,
        IOptions<CommandDispatchingSettings> settings)
    {
        _logger = logger;
        _settings = settings.Value;

        _moduleCommandManagers = moduleCommandManagers.ToArray();
    }

    private CommandManagerSettings CommandManagerSettings => _settings.CommandManagerSettings;

    [MemberNotNullWhen(true, nameof(_cancellationTokenSource), nameof(_backgroundCheckAvailableCommandsLoopTask))]
    private bool IsRunning => _cancellationTokenSource != null && _backgroundCheckAvailableCommandsLoopTask != null;

    /// <summary>
    /// A second call while running logs a warning and returns without starting anything. The
    /// background loop starts before the managers so that their first notifications find a waiter.
    /// </summary>
    public async Task StartAsync(CancellationToken stoppingToken = default)
    {
        if (IsRunning)
        {
            _logger.LogWarning(
                "Module command managers are already running. StartAsync will not start a new instance.");

            return;
        }

        _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(stoppingToken);

        // start background loop - waiting to request wakeup
        _backgroundCheckAvailableCommandsLoopTask = Task.Run(BackgroundCheckAvailableCommandsLoopAsync);

        // start all module managers
        await Task.WhenAll(_moduleCommandManagers.Select(manager =>
            manager.StartAsync(this, _cancellationTokenSource.Token)));
    }

    /// <summary>
    /// Waits for the managers and the loop, but no longer than GracefulShutdownTimeout; after that
    /// the tasks are abandoned. The token source is not cleared, so IsRunning stays false only
    /// because the task field is nulled.
    /// </summary>
    public async Task StopAsync()
    {
        if (!IsRunning)
            return;

        try
        {
            await _cancellationTokenSource.CancelAsync();

            // graceful shutdown
            await Task.WhenAny(
                Task.WhenAll(_moduleCommandManagers
                    .Select(manager => manager.StopAsync())
                    .Append(_backgroundCheckAvailableCommandsLoopTask)),
                Task.Delay(CommandManagerSettings.GracefulShutdownTimeout));
        }
        finally
        {
            _backgroundCheckAvailableCommandsLoopTask = null;
        }
    }

    public void NotifyNewCommands(IModuleCommandManager moduleCommandManager)
    {
        // The module manager must only notify when commands are enqueued (but not reserved).
        // Signaling while the consumer is still processing another batch leads to a "spurious wakeup".
        // This would result in frequent Dequeue calls that return no commands.
        // Instead, enqueuing on the first command (when the queue was signaled as empty) is sufficient
        // to wake the consumer once, and it will repeatedly check for available commands until the queue is empty.

        // "add to available" + "trigger consumer wakeup" is done atomically to avoid missing wakeups in edge cases
        lock (_lock)
        {
            // "LinkedList" has constant-time Add and Remove operations and allows moving items between lists.
            // The same instance is removed from one list and added to another, so node allocation is avoided.
            // The Contains check is O(n), but the number of module managers is expected to remain small.
            if (!_availableModuleCommandManagers.Contains(moduleCommandManager))
                _availableModuleCommandManagers.AddLast(moduleCommandManager);
        }

        // Called outside the lock; the semaphore keeps the signal if the loop is not waiting yet.
        TriggerCheckAvailableCommands();
    }

    /// <summary>
    /// Until this is called, no other command with the same partition key is handed out, so a
    /// missing call blocks that partition for good.
    /// </summary>
    public void NotifyCommandTaskProcessingCompleted(CommandTask commandTask)
    {
        // remove completed task from "in-progress" list to allow further processing for the given partition
        _inProgressCommandTasks.TryRemove(commandTask.PartitionKey, out _);

        TriggerCheckAvailableCommands();
    }

    /// <summary>
    /// First waits for a command, then drains every command that is ready without waiting, and
    /// waits again only once nothing is available.
    /// </summary>
    public async IAsyncEnumerable<CommandTask> GetCommandsAsync(
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            // use WaitAsync + internal queue instead of Channel<CommandTask> to dispatch commands from many manager,
            // so we avoid the additional buffering layer inside Channel
            var commandTask = await WaitToGetNextCommandAsync(cancellationToken);

            yield return commandTask;

            // take already available commands without waiting
            while (TryGetNextCommand(out var nextCommandTask))
                yield return nextCommandTask;
        }
    }

    /// <summary>
    /// Checking for a command and registering the waiter happen under one lock, so a command
    /// arriving between the two steps still finds the waiter.
    /// </summary>
    private ValueTask<CommandTask> WaitToGetNextCommandAsync(CancellationToken cancellationToken)
    {
        lock (_lock)
        {
            // avoid an additional await, general overhead term it's not so high
            if (TryGetNextCommand(out var commandTask))
            {
                return ValueTask.FromResult(commandTask);
            }

            Task<CommandTask> EnqueueWaitingConsumer()
            {
                var waitingConsumer = new WaitingConsumerAsyncOperation(cancellationToken, CancellationCallback);
                _waitingConsumers.AddLast(waitingConsumer);
                return waitingConsumer.Task;
            }

            var task = EnqueueWaitingConsumer();
            return new ValueTask<CommandTask>(task);
        }
    }

    /// <summary>
    /// Tries modules in list order. A module that yields a command moves to the back (round-robin)
    /// or drops out if it has nothing left. Modules with no eligible command stay in place.
    /// </summary>
    private bool TryGetNextCommand([NotNullWhen(true)] out CommandTask? commandTask)
    {
        void AddToInProgressCommandTasks(CommandTask task)
        {
            // collect "in-progress" tasks to allow continue processing for the given commands
            _inProgressCommandTasks.TryAdd(task.PartitionKey, task);
        }

        void UpdateAvailableModuleCommandManagers(
            LinkedListNode<IModuleCommandManager> node,
            IModuleCommandManager moduleCommandManager)
        {
            // shift to end of the available list to keep fair selection and either remove if empty or reuse same node
            _availableModuleCommandManagers.Remove(node);

            if (moduleCommandManager.HasAnyCommands())
                _availableModuleCommandManagers.AddLast(node);
        }

        lock (_lock)
        {
            // get current "in-progress" tasks to allow continue processing for the given commands
            var excludedPartitionKeys = GetExcludedPartitionKeys();

            // The node is removed and re-added only just before returning, so the enumeration
            // never continues after the list changes.
            foreach (var node in _availableModuleCommandManagers.AsNodeEnumerable())
            {
                var moduleCommandManager = node.Value;

                if (moduleCommandManager.TryDequeueCommand(excludedPartitionKeys, out commandTask))
                {
                    AddToInProgressCommandTasks(commandTask);
                    UpdateAvailableModuleCommandManagers(node, moduleCommandManager);

                    return true;
                }

                // No command found from this module. Keep manager available for next non-blocking retry.
            }

            commandTask = default;

            return false;
        }
    }

    /// <summary>
    /// A live view of the dictionary keys, not a snapshot; reads happen under _lock while other
    /// threads may still remove keys.
    /// </summary>
    private IReadOnlyCollection<string> GetExcludedPartitionKeys()
    {
        return (IReadOnlyCollection<string>)_inProgressCommandTasks.Keys;
    }

    /// <summary>
    /// Only the side that wins TrySetCanceled removes the waiter; if a command already completed
    /// it, the waiter is left for the loop that took it.
    /// </summary>
    private void CancellationCallback(object? state, CancellationToken cancellationToken)
    {
        var waitingConsumer = (WaitingConsumerAsyncOperation)state!;

        // Connection between CancellationToken + WaitingConsumer is managed externally,
        // so the WaitingConsumer does not need to keep a reference to the cancellation token
        // and doesn't need to implement a callback pattern.

        // maybe race: cancellation vs potential command can occur in the other thread, only one operation can win
        if (!waitingConsumer.TrySetCanceled(cancellationToken, true))
            return;

        // canceled before signal (otherwise TrySetCanceled fails), but let's remove it from queue to prevent memory leaks
        _waitingConsumers.Remove(waitingConsumer);
    }

    /// <summary>
    /// ReleaseToOne keeps the count at most one, so many notifications during a busy pass produce
    /// only one extra pass.
    /// </summary>
    private void TriggerCheckAvailableCommands()
    {
        // releaseCount=1 prevents repeated semaphore wakeups when multiple managers notify while the loop is already processing
        _triggerCheckAvailableCommands.ReleaseToOne();
    }

    private async Task BackgroundCheckAvailableCommandsLoopAsync()
    {
        using var _ = _logger.BeginScope(nameof(BackgroundCheckAvailableCommandsLoopAsync));

        _logger.LogInformation(
            "ApplicationCommandManager started. Background check available commands loop is running.");

        var cancellationToken = _cancellationTokenSource!.Token;

        // Exceptions other than cancellation are logged and the loop keeps running, so one failed
        // pass does not stop dispatching.
        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                // wait to receive a notification that there might be new commands to process
                await _triggerCheckAvailableCommands.WaitAsync(cancellationToken);

                CheckAvailableCommandsAndSignalWaitingConsumers(cancellationToken);
            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
                // break the loop
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An unexpected error occurred during command pull execution.");
            }
        }

        _logger.LogInformation(
            "ApplicationCommandManager stopped. Background check available commands loop has ended.");
    }

    /// <summary>
    /// Serves waiters in FIFO order, one command each. It stops when there are no waiters or no
    /// command is available.
    /// </summary>
    private void CheckAvailableCommandsAndSignalWaitingConsumers(CancellationToken cancellationToken)
    {
        // keep signaling until there are no waiting consumers or cancellation is requested
        while (!cancellationToken.IsCancellationRequested)
        {
            var waitingConsumerNode = GetFirstWaitingConsumerNode();

            if (waitingConsumerNode is null)
                break;

            var waitingConsumer = waitingConsumerNode.Value;

            // Returns false if the waiter is being cancelled; continue then re-reads the head,
            // which the cancellation callback removes.
            if (!waitingConsumer.TryReserveCompletionIfCancelable(false))
                continue;

            if (!TryGetNextCommand(out var commandTask))
            {
                // reservation succeeded but there is no command, so the consumer must stay cancelable
                waitingConsumer.CancelCompletionReservationIfCancelable();

                return;
            }

            // Removed before SetResult, so a continuation running inline cannot see its own waiter
            // still queued.
            _waitingConsumers.Remove(waitingConsumerNode);
            waitingConsumer.SetResult(commandTask);
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Ensure provider cancellation is signaled when this consumer is disposed.
            _cancellationTokenSource?.Cancel();
            _triggerCheckAvailableCommands.Dispose();
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    private LinkedListNode<WaitingConsumerAsyncOperation>? GetFirstWaitingConsumerNode()
    {
        lock (_lock)
        {
            return _waitingConsumers.First;
        }
    }
}
