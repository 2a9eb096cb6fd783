/*
 * Decides whether one activity may be compacted, using data-retention settings and user data from
 * the shared cache. The cache is refreshed, if flagged, before each check reads it. An activity
 * whose user was merged into another has its UserId rewritten to the surviving user, so the
 * caller's object changes.
 */
using System;
using System.Linq;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.ActivityCompactingHost.Compacting.PreProcessing
{
    internal class ActivityPreProcessor : IActivityPreProcessor
    {
        private readonly IActivityPreProcessorSettingsCache _activityPreProcessorSettingsCache;
        private readonly IActivityPreProcessorSettingsCacheManager _activityPreProcessorSettingsCacheManager;

        public ActivityPreProcessor(IActivityPreProcessorSettingsCacheManager activityPreProcessorSettingsCacheManager,
            IActivityPreProcessorSettingsCache activityPreProcessorSettingsCache)
        {
            _activityPreProcessorSettingsCacheManager = activityPreProcessorSettingsCacheManager;
            _activityPreProcessorSettingsCache = activityPreProcessorSettingsCache;
        }

        /// <summary>
        /// The date check runs first, so an out-of-range activity returns DateOutOfRange even if
        /// its user is also invalid.
        /// </summary>
        public ActivityValidationResult ValidateAndFixActivity(IActivityApplication activity)
        {
            if (!IsDateValid(activity.StartOf))
                return ActivityValidationResult.DateOutOfRange;

            if (!IsUserValid(activity.UserId))
            {
                // A success returns OK | UserMergedAndResolved (value 5), so callers must test
                // flags with HasFlag rather than compare against OK. A deleted user whose id is
                // not a merge key cannot be fixed and yields UserInvalid.
                if (TryToFixActivity(activity))
                    return ActivityValidationResult.OK | ActivityValidationResult.UserMergedAndResolved;
                return ActivityValidationResult.UserInvalid;
            }

            return ActivityValidationResult.OK;
        }

        private bool IsDateValid(DateTime dateTime)
        {
            _activityPreProcessorSettingsCacheManager.RefreshDataIfNeeded();

            var dataRetentionSettings = _activityPreProcessorSettingsCache.DataRetentionSettings;
            if (dataRetentionSettings.DataRetentionEnabled)
                return DateTime.UtcNow.Subtract(TimeSpan.FromDays(dataRetentionSettings.DataRetentionPeriod)) < dateTime;
            return true;
        }

        private bool IsUserValid(int userId)
        {
            _activityPreProcessorSettingsCacheManager.RefreshDataIfNeeded();

            // The null-conditional comparison with true treats a missing set or mapping as "not
            // listed", so the user counts as valid.
            if (_activityPreProcessorSettingsCache.DeletedUsersIds?.Contains(userId) == true)
                return false;

            if (_activityPreProcessorSettingsCache.MergedUsersIdsMapping?.ContainsKey(userId) == true)
                return false;

            return true;
        }

        private bool TryToFixActivity(IActivityApplication activity)
        {
            _activityPreProcessorSettingsCacheManager.RefreshDataIfNeeded();

            if (_activityPreProcessorSettingsCache.MergedUsersIdsMapping.TryGetValue(activity.UserId, out var newUserId))
            {
                activity.UserId = newUserId;
                return true;
            }

            return false;
        }
    }
}
