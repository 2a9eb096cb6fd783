/*
 * Marks the activity pre-processor settings cache as needing a settings refresh when the data
 * retention switch or the retention time changes. Changes to any other key leave the cache
 * untouched.
 */
using Tallarel.BusinessView.ActivityCompactingHost.Compacting.PreProcessing;
using Tallarel.BusinessView.Settings;
using Tallarel.BusinessView.Settings.DomainEvents;
using Tallarel.Core.Domain.Interface.EventBus;

namespace Tallarel.BusinessView.Handlers.Settings
{
    public class RefreshDataRetentionSettingsAfterChanged : IHandle<SettingsValueChanged>
    {
        private readonly IActivityPreProcessorSettingsCache _activityPreProcessorSettingsCache;
        public RefreshDataRetentionSettingsAfterChanged(IActivityPreProcessorSettingsCache activityPreProcessorSettingsCache)
        {
            _activityPreProcessorSettingsCache = activityPreProcessorSettingsCache;
        }

        public void Handle(SettingsValueChanged domainEvent)
        {
            if (domainEvent.SettingsKey == SettingsKey.DataRetentionEnabled || domainEvent.SettingsKey == SettingsKey.DataRetentionTime)
            {
                // Only a flag is raised here. No settings are read, and the changed value is not
                // passed to the cache.
                _activityPreProcessorSettingsCache.NeedsSettingsRefresh = true;
            }
        }
    }
}
