/*
 * Marks a notification unread and is sent to UserId's group, named by the EventType text plus that
 * id; the constructor takes an Origin, not an OriginSnapshot.
 */
using System;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Notifications
{
	public class NotificationNotReadEvent : ASignalREvent
	{
		public readonly Guid NotificationId;
		public readonly int UserId;

		public NotificationNotReadEvent(Origin origin, int userId, Guid notificationId)
		{
			UserId = userId;
			Origin = origin;
			NotificationId = notificationId;
		}
		
		public override EventType EventType => EventType.NotificationNotRead;

		public override string SubscriptionGroupName => $"{EventType}{UserId}";
	}
}
