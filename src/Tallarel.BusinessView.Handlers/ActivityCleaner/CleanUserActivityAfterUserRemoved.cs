/*
 * When a user is removed, this handler deletes that user's recorded activity by passing the
 * removed user's id to the activity cleaner.
 */
using Tallarel.BusinessView.ActivityRetention;
using Tallarel.BusinessView.Users.DomainEvents;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Handlers.ActivityCleaner
{
	public class CleanUserActivityAfterUserRemoved : IHandle<UserRemoved>
	{
		private readonly IActivityCleaner _activityCleaner;

		public CleanUserActivityAfterUserRemoved(IActivityCleaner activityCleaner)
		{
			_activityCleaner = activityCleaner;
		}

		/// <summary>
		/// Only the user id from the event is used.
		/// </summary>
		public void Handle(UserRemoved domainEvent)
		{
			_activityCleaner.CleanupUser(domainEvent.UserId);
		}
	}
}
