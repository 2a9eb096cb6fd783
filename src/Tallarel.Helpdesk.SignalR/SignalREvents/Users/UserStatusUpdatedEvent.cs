/*
 * User status change sent to the group named by the EventType text alone, so all its subscribers
 * see every user's change, with UserId and NewStatus in the payload.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Model.Chat;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Users
{
	public class UserStatusUpdatedEvent : ASignalREvent
	{
		public readonly Status NewStatus;
		public readonly int UserId;

		public UserStatusUpdatedEvent(OriginSnapshot origin, int userId, Status newStatus)
		{
			Origin = origin;
			UserId = userId;
			NewStatus = newStatus;
		}

		public override EventType EventType => EventType.UserStatusUpdated;
	}
}
