/*
 * Fills the shared preprocessor cache on demand. Each part is loaded only while its Needs flag is
 * set and then the flag is cleared, so later calls make no repository or settings calls until
 * something sets a flag back to true.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.BusinessView.Settings;

namespace Tallarel.BusinessView.ActivityCompactingHost.Compacting.PreProcessing
{
    internal class ActivityPreProcessorSettingsCacheManager : IActivityPreProcessorSettingsCacheManager
    {
        private readonly IActivityPreProcessorSettingsCache _activityPreProcessorSettingsCache;
        private readonly IApplicationSettingsService _applicationSettingsService;
        private readonly ILocalUserRepository _localUserRepository;

        public ActivityPreProcessorSettingsCacheManager(ILocalUserRepository localUserRepository, IApplicationSettingsService applicationSettingsService,
            IActivityPreProcessorSettingsCache activityPreProcessorSettingsCache)
        {
            _localUserRepository = localUserRepository;
            _applicationSettingsService = applicationSettingsService;
            _activityPreProcessorSettingsCache = activityPreProcessorSettingsCache;
        }

        ///<inheritdoc/>
        public void RefreshDataIfNeeded()
        {
            // The cache is a container-wide singleton, and each scope has its own manager, so this
            // lock on the cache object keeps concurrent scopes from loading the same data twice or
            // reading it half-built.
            lock (_activityPreProcessorSettingsCache)
            {
                if (_activityPreProcessorSettingsCache.NeedsSettingsRefresh)
                {
                    _activityPreProcessorSettingsCache.DataRetentionSettings = _applicationSettingsService.GetDataRetentionSettings();
                    // The flag is cleared only after the load returns. If the settings call
                    // throws, the flag stays true and the next call tries again.
                    _activityPreProcessorSettingsCache.NeedsSettingsRefresh = false;
                }

                if (_activityPreProcessorSettingsCache.NeedsUsersDataRefresh)
                {
                    var deletedUsersIds = _localUserRepository.GetAllWithDeleted()
                        .Where(u => u.Deleted)
                        .Select(u => u.Id)
                        .ToList();
                    _activityPreProcessorSettingsCache.DeletedUsersIds = new HashSet<int>(deletedUsersIds);

                    // Maps each merged-away user id to the user it was merged into. For example, a
                    // user 7 with a UsersMerged entry (UserMergedId 12, UserId 7) gives 12 → 7.
                    // ToDictionary throws if the same UserMergedId occurs twice.
                    var mergedUsersMapping = _localUserRepository.GetAll()
                        .Where(u => u.UsersMerged.Any())
                        .SelectMany(u => u.UsersMerged)
                        .ToDictionary(u => u.UserMergedId, u => u.UserId);
                    _activityPreProcessorSettingsCache.MergedUsersIdsMapping = mergedUsersMapping;

                    _activityPreProcessorSettingsCache.NeedsUsersDataRefresh = false;
                }
            }
        }
    }
}
