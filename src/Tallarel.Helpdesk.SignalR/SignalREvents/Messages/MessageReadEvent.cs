/*
 * Read notice sent to UserId's group, named by the EventType text plus that id; MessageId travels
 * only in the payload.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Messages
{
	public class MessageReadEvent : ASignalREvent
	{
		public readonly Guid MessageId;
		public readonly int UserId;

		public MessageReadEvent(OriginSnapshot origin, int userId, Guid messageId)
		{
			Origin = origin;
			UserId = userId;
			MessageId = messageId;
		}

		public override EventType EventType => EventType.MessageRead;
		public override string SubscriptionGroupName => $"{EventType}{UserId}";
	}
}
