/*
 * Flags the activity pre-processor cache for a user data refresh after a user is removed, without
 * reading any field of the event.
 */
using Tallarel.BusinessView.ActivityCompactingHost.Compacting.PreProcessing;
using Tallarel.BusinessView.Users.DomainEvents;
using Tallarel.Core.Domain.Interface.EventBus;

namespace Tallarel.BusinessView.Handlers.Users
{
    public class RefreshCachedUserDataAfterUserRemoved : IHandle<UserRemoved>
    {
        private readonly IActivityPreProcessorSettingsCache _activityPreProcessorSettingsCache;
        public RefreshCachedUserDataAfterUserRemoved(IActivityPreProcessorSettingsCache activityPreProcessorSettingsCache)
        {
            _activityPreProcessorSettingsCache = activityPreProcessorSettingsCache;
        }

        public void Handle(UserRemoved domainEvent)
        {
            // The removed user's id is not passed on. The cache gets only this true flag, the same
            // one that is set after a user merge.
            _activityPreProcessorSettingsCache.NeedsUsersDataRefresh = true;
        }
    }
}
