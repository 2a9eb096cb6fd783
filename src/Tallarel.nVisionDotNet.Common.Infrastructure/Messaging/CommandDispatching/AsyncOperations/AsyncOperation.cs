/*
 * Wraps a TaskCompletionSource so completion and cancellation can race without completing the task
 * twice. With a cancelable token, the constructor registers the caller's callback with this
 * instance as state, and every completion path must first reserve completion. An Interlocked flag
 * lets one reservation stand at a time, and a one-slot semaphore is held from reservation until
 * completion is signalled or the reservation is cancelled. Signalling releases the semaphore and
 * unregisters the callback. With a token that cannot be cancelled, reservation succeeds at once
 * and neither the callback nor the semaphore is used.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions;

using System.Runtime.CompilerServices;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching.AsyncOperations;

public class AsyncOperation<TResult>
{
    private readonly CancellationTokenRegistration _cancellationTokenRegistration;
    private readonly TaskCompletionSource<TResult> _taskCompletionSource = new();
    private readonly SemaphoreSlim _pendingCompletionSemaphore = new(1, 1);
    /// <summary>
    /// 0 means free and 1 means reserved; it stays 1 after completion, so later reservations fail.
    /// </summary>
    private int _completionReserved;

    public Task<TResult> Task => _taskCompletionSource.Task;

    /// <summary>
    /// Read back from the registration: in the non-cancelable path the registration is default, so
    /// this token's CanBeCanceled is false.
    /// </summary>
    private CancellationToken CancellationToken => _cancellationTokenRegistration.Token;

    public AsyncOperation(
        CancellationToken cancellationToken,
        Action<object?, CancellationToken> cancellationCallback)
    {
        // No callback is registered here, so cancellationCallback may be null.
        if (!cancellationToken.CanBeCanceled)
        {
            return;
        }

        ArgumentNullException.ThrowIfNull(cancellationCallback);

        // UnsafeRegister skips capturing the ExecutionContext; the callback receives this instance
        // as state so it can call, for example, TrySetCanceled.
        _cancellationTokenRegistration = cancellationToken.UnsafeRegister(cancellationCallback, this);
    }

    public void SetResult(TResult result)
    {
        // For a cancelable operation, the caller must already hold a reservation, or
        // SignalCompletion throws before the task is touched.
        SignalCompletion();
        _taskCompletionSource.SetResult(result);
    }

    public bool TrySetResult(TResult result, bool waitForPendingCompletion = false)
    {
        if (TryReserveCompletionIfCancelable(waitForPendingCompletion))
        {
            SetResult(result);

            return true;
        }

        return false;
    }

    public bool TrySetException(Exception exception, bool waitForPendingCompletion = false)
    {
        if (TryReserveCompletionIfCancelable(waitForPendingCompletion))
        {
            SignalCompletion();
            _taskCompletionSource.SetException(exception);

            return true;
        }

        return false;
    }

    public bool TrySetCanceled(CancellationToken cancellationToken = default, bool waitForPendingCompletion = false)
    {
        if (TryReserveCompletionIfCancelable(waitForPendingCompletion))
        {
            SignalCompletion();
            _taskCompletionSource.SetCanceled(cancellationToken);

            return true;
        }

        return false;
    }

    public bool TryReserveCompletionIfCancelable(bool waitForPendingCompletion = false)
    {
        if (!CancellationToken.CanBeCanceled)
        {
            return true;
        }

        // With waitForPendingCompletion the call blocks until the current holder signals or
        // cancels; otherwise it fails at once. For example, a callback calling TrySetCanceled()
        // while a consumer holds the reservation gets false.
        if (!_pendingCompletionSemaphore.Wait(waitForPendingCompletion ? Timeout.Infinite : 0))
        {
            return false;
        }

        // Even after entering the semaphore the flag may still be 1 from a finished completion, so
        // the slot is released and the attempt fails.
        bool success = Interlocked.Exchange(ref _completionReserved, 1) == 0;

        if (!success)
        {
            _pendingCompletionSemaphore.Release();
        }

        return success;
    }

    /// <summary>
    /// Gives up a held reservation without completing, so another path such as cancellation can
    /// complete later; it throws if nothing is reserved.
    /// </summary>
    public void CancelCompletionReservationIfCancelable()
    {
        if (!CancellationToken.CanBeCanceled)
        {
            return;
        }

        if (_completionReserved == 0)
        {
            throw new InvalidOperationException(
                "Completion must be reserved before cancelling completion reservation for a cancelable operation.");
        }

        // The flag is reset before the release, so a waiter entering the semaphore sees it free.
        _completionReserved = 0;
        _pendingCompletionSemaphore.Release();
    }

    private void SignalCompletion()
    {
        if (!CancellationToken.CanBeCanceled)
        {
            return;
        }

        if (_completionReserved == 0)
        {
            throw new InvalidOperationException(
                "Completion must be reserved before signaling completion for a cancelable operation.");
        }

        // The flag stays 1 here, so waiters woken by this release fail in the Interlocked exchange
        // instead of completing again.
        _pendingCompletionSemaphore.Release();

        UnregisterCancellationTokenRegistration();
    }

    private void UnregisterCancellationTokenRegistration()
    {
        _cancellationTokenRegistration.Unregister();
    }
}
