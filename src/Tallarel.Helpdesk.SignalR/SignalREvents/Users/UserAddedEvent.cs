/*
 * Signals a user addition; with no override, it goes to the group named by the EventType text
 * alone, with UserId in the payload.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Users
{
	public class UserAddedEvent : ASignalREvent
	{
		public readonly int UserId;

		public UserAddedEvent(OriginSnapshot origin, int userId)
		{
			Origin = origin;
			UserId = userId;
		}

		public override EventType EventType => EventType.UserAdded;
	}
}
