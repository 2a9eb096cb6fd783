/*
 * Signals a user removal; with no override, it goes to the group named by the EventType text
 * alone, and UserId identifies the user in the payload.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Users
{
	public class UserRemovedEvent : ASignalREvent
	{
		public readonly int UserId;

		public UserRemovedEvent(OriginSnapshot origin, int userId)
		{
			Origin = origin;
			UserId = userId;
		}

		public override EventType EventType => EventType.UserRemoved;
	}
}
