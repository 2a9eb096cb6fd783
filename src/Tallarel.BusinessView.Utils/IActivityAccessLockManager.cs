namespace Tallarel.BusinessView.Utils
{
    /// <summary>
    /// One lock over the activity tables, so compacting, cleaning and icon cleaning never run at the same time.
    /// </summary>
    public interface IActivityAccessLockManager
    {
        /// <summary>
        /// Waits for the lock and returns true. Unless skipped, the lock is not taken and false is
        /// returned while the business view database still has migrations to apply.
        /// </summary>
        bool WaitOne(bool skipCheckingPendingMigrations = true);

        void Release();
    }
}
