/*
 * On a user account merge, both ids go to the activity merging service, which does all the work.
 * Nothing is checked or saved here.
 */
using Tallarel.BusinessView.ActivityCompactingHost.Merging;
using Tallarel.BusinessView.Users.DomainEvents;
using Tallarel.Core.Domain.Interface.EventBus;

namespace Tallarel.BusinessView.Handlers.Users
{
    public class FixProductivityDataAfterUserMerged : IHandle<UserAccountMerged>
    {
        private readonly IActivityMergingService _activityMergingService;

        public FixProductivityDataAfterUserMerged(IActivityMergingService activityMergingService)
        {
            _activityMergingService = activityMergingService;
        }

        public void Handle(UserAccountMerged domainEvent)
        {
            // Argument order matters: the event's UserId goes first and MergedUserId second.
            _activityMergingService.MergeUsers(domainEvent.UserId, domainEvent.MergedUserId);
        }
    }
}
