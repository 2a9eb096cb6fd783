/*
 * Handles a request to delete old activity data in three steps: it clears the time cache, removes
 * activity older than the cutoff in the request, and then removes technical data older than one
 * month.
 */
using Tallarel.BusinessView.ActivityRetention;
using Tallarel.BusinessView.Productivity.DomainEvents;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Interface.Utils;
using System;

namespace Tallarel.BusinessView.Handlers.ActivityCleaner
{
	public class DeleteUsersActivityDataOnRequested : IHandle<UsersActivityDataDeleteRequest>
	{
		private readonly IActivityCleaner _activityCleaner;
		private readonly ITimeCacheService timeCache;

		public DeleteUsersActivityDataOnRequested(IActivityCleaner activityCleaner, ITimeCacheService timeCache)
		{
			_activityCleaner = activityCleaner;
			this.timeCache = timeCache;
		}

		public void Handle(UsersActivityDataDeleteRequest domainEvent)
		{
			// The time cache is cleared before any data is deleted.
			timeCache.Clear();
			_activityCleaner.RetentionCleanup(domainEvent.DeleteOlderThen);
			// This cutoff is fixed at one month before the local date today and does not use the
			// cutoff from the request.
			_activityCleaner.CleanupTechnicalData(DateTime.Today.AddMonths(-1));
		}
	}
}
