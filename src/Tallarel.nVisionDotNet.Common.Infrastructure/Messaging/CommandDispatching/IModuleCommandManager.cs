using System.Diagnostics.CodeAnalysis;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching;

/// <summary>
/// Pulls commands for one module; partition keys already in progress are excluded so commands with
/// the same key never run in parallel.
/// </summary>
public interface IModuleCommandManager
{
    DispatchingSettings DispatchingSettings { get; }

    /// <summary>
    /// Hook for module command manager to be able to perform needed initialization tasks before starting command dispatching.
    /// </summary>
    /// <param name="applicationCommandManager"></param>
    /// <param name="stoppingToken"></param>
    Task StartAsync(IApplicationCommandManager applicationCommandManager, CancellationToken stoppingToken = default);

    /// <summary>
    /// Hook for module command manager to be able to perform needed cleanup tasks before the application is stopping.
    /// </summary>
    Task StopAsync();

    /// <summary>
    /// Tries to fetch a new command from the module command manager's queue, excluding command tasks with partition keys that are already being processed.
    /// </summary>
    /// <param name="excludedPartitionKeys">List of partition keys that are already being processed</param>
    /// <param name="commandTask"></param>
    /// <returns></returns>
    bool TryDequeueCommand(IReadOnlyCollection<string> excludedPartitionKeys, [MaybeNullWhen(false)] out CommandTask? commandTask);

    /// <summary>
    /// Returns <see langword="true"/> when at least one command is queued for processing.
    /// </summary>
    bool HasAnyCommands();

    /// <summary>
    /// Receives newly committed pending commands from the outbox and queues matching commands for processing, while skipping remaining unsupported or disabled commands immediately.
    /// </summary>
    /// <param name="partitionKeys">Distinct partition keys from the created pending outbox rows.</param>
    void NotifyNewCommands(IEnumerable<string> partitionKeys);

    /// <summary>
    /// Hook for module command manager to be able to perform execution of the module logic when command arrives.
    /// </summary>
    /// <param name="commandTask">Command to be executed</param>
    Task ProcessCommandAsync(CommandTask commandTask);

    /// <summary>
    /// Marks the command as completed after successful processing.
    /// </summary>
    /// <param name="commandTask">Command that has been processed</param>
    Task CompleteAsync(CommandTask commandTask);

    /// <summary>
    /// Stores the error state with exception with `failed` state when something failed during processing. 
    /// </summary>
    /// <param name="commandTask">Command that has been processed</param>
    /// <param name="exception">Exception in message</param>
    Task FailAsync(CommandTask commandTask, Exception exception);

    /// <summary>
    /// Marks the command as timed out with an error.
    /// </summary>
    /// <param name="commandTask">Command that has been processed</param>
    Task TimeoutAsync(CommandTask commandTask);

    /// <summary>
    /// Cancels the command due to app stopping.
    /// </summary>
    /// <param name="commandTask">Command that was canceled</param>
    Task CancelDueToShutdownAsync(CommandTask commandTask);

    /// <summary>
    /// Notifies the command manager that processing has completed so it can continue reading and dispatching commands.
    /// </summary>
    /// <param name="commandTask">Command that has been processed</param>
    void NotifyProcessingCompleted(CommandTask commandTask);
}
