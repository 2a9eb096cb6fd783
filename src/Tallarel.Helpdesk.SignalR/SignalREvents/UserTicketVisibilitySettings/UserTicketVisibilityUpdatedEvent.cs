/*
 * Visibility settings change for one user, sent to that user's group, named by the EventType text
 * plus UserId, so other users do not receive it.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.UserTicketVisibilitySettings
{
	public class UserTicketVisibilityUpdatedEvent : ASignalREvent
	{
		public readonly int UserId;

		public UserTicketVisibilityUpdatedEvent(int userId, OriginSnapshot origin)
		{
			UserId = userId;
			Origin = origin;
		}
		public override string SubscriptionGroupName => $"{EventType}{UserId}";
		public override EventType EventType => EventType.UserTicketVisibilityUpdated;
	}
}
