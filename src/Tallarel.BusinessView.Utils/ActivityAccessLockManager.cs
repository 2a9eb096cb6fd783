using System;
using System.Threading;

namespace Tallarel.BusinessView.Utils
{
    public class ActivityAccessLockManager : IActivityAccessLockManager
    {
        private static readonly TimeSpan PendingMigrationsRetryDelay = TimeSpan.FromSeconds(5);
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1, 1);
        private readonly Func<int> _pendingMigrationsCount;
        private bool _migrated;

        /// <param name="pendingMigrationsCount">Counts the migrations the database still lacks.</param>
        public ActivityAccessLockManager(Func<int> pendingMigrationsCount)
        {
            _pendingMigrationsCount = pendingMigrationsCount;
        }

        public bool WaitOne(bool skipCheckingPendingMigrations = true)
        {
            if (!skipCheckingPendingMigrations && !_migrated)
            {
                try
                {
                    // Once the database is up to date it stays so while the service runs.
                    _migrated = _pendingMigrationsCount() == 0;
                }
                catch (Exception)
                {
                    _migrated = false;
                }

                if (!_migrated)
                {
                    Thread.Sleep(PendingMigrationsRetryDelay);
                    return false;
                }
            }

            _lock.Wait();
            return true;
        }

        /// <summary>
        /// Callers release in a finally block, also when WaitOne did not take the lock; only a held
        /// lock is released.
        /// </summary>
        public void Release()
        {
            if (_lock.CurrentCount == 0)
            {
                _lock.Release();
            }
        }
    }
}
