/*
 * Wraps SemaphoreSlim so an awaited acquire returns a disposable that releases it, and adds a
 * release that raises the count only from zero to one.
 */
namespace Tallarel.nVisionDotNet.Common.App.Extensions;

public static class SemaphoreSlimExtensions
{
    public static async Task<IDisposable> WaitAsyncWithRelease(this SemaphoreSlim semaphoreSlim,
        CancellationToken cancellationToken = default)
    {
        await semaphoreSlim.WaitAsync(cancellationToken);
        return new SemaphoreReleaser(semaphoreSlim);
    }

    public static void ReleaseToOne(this SemaphoreSlim semaphoreSlim, object? semaphoreLock = null)
    {
        // Checked again under the lock so two callers racing from zero release just once; the lock
        // is the given object, or else the semaphore itself.
        if (semaphoreSlim.CurrentCount > 0) return;
        lock (semaphoreLock ?? semaphoreSlim)
        {
            if (semaphoreSlim.CurrentCount > 0) return;
            semaphoreSlim.Release();
        }
    }

    private sealed class SemaphoreReleaser(SemaphoreSlim semaphoreSlim) : IDisposable
    {
        private bool _disposed;

        public void Dispose()
        {
            // The flag makes repeated Dispose calls release the semaphore only once.
            if (_disposed) return;
            semaphoreSlim.Release();
            _disposed = true;
        }
    }
}
