/*
 * Refreshes the local user cache every time an NVisionConnected event is handled. The event's
 * contents are not read.
 */
using Tallarel.Helpdesk.Courier.DomainEvents;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Users.LocalUserCache;

namespace Tallarel.Helpdesk.Handlers
{
    /// <summary>
    /// Reloads the local user cache when NVision connects.
    /// </summary>
    public class UpdateUsersOnNVisionConnected : IHandle<NVisionConnected>
    {
        private readonly ILocalUserCacheFacade _localUserCache;

        public UpdateUsersOnNVisionConnected(
            ILocalUserCacheFacade localUserCache)
        {
            _localUserCache = localUserCache;
        }

        public void Handle(NVisionConnected domainEvent)
        {
            // Unlike the other handlers here, no SaveChanges follows this call.
            _localUserCache.Refresh();
        }
    }
}
