/*
 * Flags the activity pre-processor cache for a user data refresh after a user account merge,
 * without reading any field of the event.
 */
using Tallarel.BusinessView.ActivityCompactingHost.Compacting.PreProcessing;
using Tallarel.BusinessView.Users.DomainEvents;
using Tallarel.Core.Domain.Interface.EventBus;

namespace Tallarel.BusinessView.Handlers.Users
{
    public class RefreshCachedUserDataAfterUserMerged : IHandle<UserAccountMerged>
    {
        private readonly IActivityPreProcessorSettingsCache _activityPreProcessorSettingsCache;
        public RefreshCachedUserDataAfterUserMerged(IActivityPreProcessorSettingsCache activityPreProcessorSettingsCache)
        {
            _activityPreProcessorSettingsCache = activityPreProcessorSettingsCache;
        }

        public void Handle(UserAccountMerged domainEvent)
        {
            // This is the same flag the user-removed handler sets, so a merge and a removal lead
            // to the same refresh request.
            _activityPreProcessorSettingsCache.NeedsUsersDataRefresh = true;
        }
    }
}
