/*
 * Marks a notification read and is sent to UserId's group, named by the EventType text plus that
 * id; the constructor takes an Origin, not an OriginSnapshot.
 */
using System;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Notifications
{
	public class NotificationReadEvent : ASignalREvent
	{
		public readonly Guid NotificationId;
		public readonly int UserId;

		public NotificationReadEvent(Origin origin, int userId, Guid notificationId)
		{
			UserId = userId;
			Origin = origin;
			NotificationId = notificationId;
		}

		public override EventType EventType => EventType.NotificationRead;

		public override string SubscriptionGroupName => $"{EventType}{UserId}";
	}
}
