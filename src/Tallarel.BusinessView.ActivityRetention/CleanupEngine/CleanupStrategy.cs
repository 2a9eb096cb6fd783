namespace Tallarel.BusinessView.ActivityRetention.CleanupEngine
{
    /// <summary>
    /// Base for strategies; PrepareForLongTermQuery sets the command timeout, and the override
    /// runs the database function.
    /// </summary>
    public abstract class CleanupStrategy
    {
        protected abstract void PrepareForLongTermQuery();

        protected abstract int RunDeleteByDbFunction(CleanupParameter cleanupParameter);

        /// <summary>
        /// Sets the timeout on the shared context only for this call and restores it afterwards.
        /// </summary>
        protected int RunDeleteWithOwnTimeout(System.Data.Entity.Database database, CleanupParameter cleanupParameter)
        {
            var previousTimeout = database.CommandTimeout;
            PrepareForLongTermQuery();
            try
            {
                return RunDeleteByDbFunction(cleanupParameter);
            }
            finally
            {
                database.CommandTimeout = previousTimeout;
            }
        }
    }
}
