/*
 * New-message notice routed by ReceiverId, so it reaches the receiver's group; SenderId and
 * MessageId travel only in the payload, unlike NewMessageSentEvent, which routes by SenderId.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Messages
{
	public class NewMessageReceivedEvent : ASignalREvent
	{
		public readonly Guid MessageId;
		public readonly int ReceiverId;
		public readonly int SenderId;

		public NewMessageReceivedEvent(OriginSnapshot origin, int receiverId, int senderId, Guid messageId)
		{
			ReceiverId = receiverId;
			SenderId = senderId;
			MessageId = messageId;
			Origin = origin;
		}

		public override EventType EventType => EventType.NewMessageReceived;
		public override string SubscriptionGroupName => $"{EventType}{ReceiverId}";
	}
}
