/*
 * Each strategy reports its CleanupType and runs Cleanup on a parameter.
 */
namespace Tallarel.BusinessView.ActivityRetention.CleanupEngine
{
    public interface ICleanupStrategy
    {
        CleanupType CleanupType { get; }

        int Cleanup(CleanupParameter cleanupParameter);
    }
}
