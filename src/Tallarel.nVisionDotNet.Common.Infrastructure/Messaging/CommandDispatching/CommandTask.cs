/*
 * Carries one asynchronous command through processing and reports its outcome to the module
 * command manager, while running a per-attempt timeout with a grace period. SetTimeout arms a
 * cancellation source that fires after CommandTimeout. Its callback then waits up to
 * GracefulCommandTimeout on a semaphore and, if nothing releases it, cancels TimeoutTask. Each
 * outcome method calls ResetTimeout first, which either stops the pending cancellation or releases
 * the waiting callback, so an outcome reported in time keeps TimeoutTask from being cancelled.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching;

public class CommandTask
{
    private readonly IModuleCommandManager _moduleCommandManager;
    private CancellationTokenSource _timeoutCancellationTokenSource = new();
    private TaskCompletionSource _timeoutTaskCompletionSource = new();
    /// <summary>
    /// Starts at zero, so the timeout callback blocks until ResetTimeout releases it or the grace
    /// period runs out.
    /// </summary>
    private readonly SemaphoreSlim _completionSignal = new(0); 
    
    private CancellationTokenRegistration _timeoutCancellationTokenRegistration;

    public int Id => CommandRow.Id;
    public Guid CommandId => CommandRow.CommandId;
    public string PartitionKey => CommandRow.PartitionKey;
    public IBaseCommand Command => CommandEnvelope.Command;
    public CallContext CallContext => CommandEnvelope.CallContext;
    public int CommandRetryNumber => CommandEnvelope.CommandRetryNumber;
    /// <summary>
    /// Both properties read the current fields, so a token or task taken before a later SetTimeout
    /// still refers to the earlier attempt's objects.
    /// </summary>
    public CancellationToken TimeoutCancellationToken => _timeoutCancellationTokenSource.Token;
    public Task TimeoutTask => _timeoutTaskCompletionSource.Task;

    internal CommandRow CommandRow { get; }
    internal CommandEnvelope CommandEnvelope { get; }
    internal DispatchingSettings DispatchingSettings => _moduleCommandManager.DispatchingSettings;
    
    public CommandTask(CommandRow commandRow, CommandEnvelope commandEnvelope, IModuleCommandManager moduleCommandManager)
    {
        ArgumentNullException.ThrowIfNull(commandRow, nameof(commandRow));
        ArgumentNullException.ThrowIfNull(commandEnvelope, nameof(commandEnvelope));

        if (commandEnvelope.Command is not IAsyncCommand)
        {
            throw new ArgumentException("Command must implement IAsyncCommand", nameof(commandEnvelope));
        }

        CommandRow = commandRow;
        CommandEnvelope = commandEnvelope;
        _moduleCommandManager = moduleCommandManager;
    }

    public virtual async Task ProcessCommandAsync()
    {
        // The timeout is armed before the manager is called, so TimeoutCancellationToken and
        // TimeoutTask are already live for whatever the manager runs.
        SetTimeout();
        await _moduleCommandManager.ProcessCommandAsync(this);
    }

    public virtual async Task CompleteAsync()
    {
        ResetTimeout();
        await _moduleCommandManager.CompleteAsync(this);
    }

    public virtual async Task FailAsync(Exception? exception)
    {
        ResetTimeout();
        await _moduleCommandManager.FailAsync(this, exception);
    }

    public virtual async Task TimeoutAsync()
    {
        ResetTimeout();
        await _moduleCommandManager.TimeoutAsync(this);
    }

    public virtual async Task CancelDueToShutdownAsync()
    {
        ResetTimeout();
        await _moduleCommandManager.CancelDueToShutdownAsync(this);
    }

    public virtual void NotifyProcessingCompleted()
    {
        _moduleCommandManager.NotifyProcessingCompleted(this);
    }

    internal void SetTimeout()
    {
        // Each attempt arms fresh sources: once a timeout has fired, the old ones stay cancelled.
        _timeoutCancellationTokenSource = new();
        _timeoutTaskCompletionSource = new();
        _timeoutCancellationTokenSource.CancelAfter(_moduleCommandManager.DispatchingSettings.CommandTimeout);

        _timeoutCancellationTokenRegistration = _timeoutCancellationTokenSource.Token.Register(TimeoutCancellationCallback);
    }

    internal void ResetTimeout()
    {
        // TryReset fails once the source has been cancelled, and Unregister is then skipped. When
        // TryReset succeeds, Unregister fails if the callback has already started. In either case
        // the callback is or was waiting, so one release lets it return without cancelling
        // TimeoutTask.
        if (
            !_timeoutCancellationTokenSource.TryReset() || 
            !_timeoutCancellationTokenRegistration.Unregister()
        )
        {
            _completionSignal.Release();
        }
    }

    private void TimeoutCancellationCallback()
    {
        // Blocks the thread that fired the cancellation for up to the grace period, and a release
        // from ResetTimeout makes Wait return true. With a 15 second grace, an outcome reported 10
        // seconds after the timeout fired leaves TimeoutTask uncancelled.
        if (_completionSignal.Wait(_moduleCommandManager.DispatchingSettings.GracefulCommandTimeout))
        {
            return;
        }

        _timeoutTaskCompletionSource.TrySetCanceled(_timeoutCancellationTokenSource.Token);
    }
}
