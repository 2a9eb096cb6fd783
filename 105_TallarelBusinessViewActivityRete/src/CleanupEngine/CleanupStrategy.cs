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
    }
}
