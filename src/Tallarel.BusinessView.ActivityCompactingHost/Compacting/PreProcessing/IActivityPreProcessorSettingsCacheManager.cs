/*
 * Loads stale parts of the preprocessor cache before it is read.
 */
namespace Tallarel.BusinessView.ActivityCompactingHost.Compacting.PreProcessing
{
    public interface IActivityPreProcessorSettingsCacheManager
    {
        void RefreshDataIfNeeded();
    }
}
