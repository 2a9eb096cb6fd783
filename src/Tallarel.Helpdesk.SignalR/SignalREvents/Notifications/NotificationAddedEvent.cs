/*
 * Notification notice sent to UserId's group, named by the EventType text plus that id, while
 * NotificationType and NotificationId travel in the payload. The constructor takes an Origin
 * instead of the OriginSnapshot that most events take.
 */
using System;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.Helpdesk.DomainModel.Notifications;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Notifications
{
	public class NotificationAddedEvent : ASignalREvent
	{
		public readonly Guid NotificationId;
		public readonly NotificationType NotificationType;
		public readonly int UserId;

		public NotificationAddedEvent(Origin origin, int userId, NotificationType notificationType, Guid notificationId)
		{
			UserId = userId;
			NotificationType = notificationType;
			NotificationId = notificationId;
			Origin = origin;
		}

		public override EventType EventType => EventType.NotificationAdded;

		public override string SubscriptionGroupName => $"{EventType}{UserId}";
	}
}
