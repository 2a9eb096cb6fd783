/*
 * New-message notice routed by SenderId, so it reaches the sender's group; ReceiverId and
 * MessageId travel only in the payload, unlike NewMessageReceivedEvent, which routes by
 * ReceiverId.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Messages
{
	public class NewMessageSentEvent : ASignalREvent
	{
		public readonly Guid MessageId;
		public readonly int ReceiverId;
		public readonly int SenderId;

		public NewMessageSentEvent(OriginSnapshot origin, int receiverId, int senderId, Guid messageId)
		{
			ReceiverId = receiverId;
			SenderId = senderId;
			MessageId = messageId;
			Origin = origin;
		}

		public override EventType EventType => EventType.NewMessageSent;
		public override string SubscriptionGroupName => $"{EventType}{SenderId}";
	}
}
