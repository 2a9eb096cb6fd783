/*
 * Private typing notice routed by ReceiverId alone, so it shares a group name with
 * UserIsTypingEvent when that event has no room and the same receiver.
 */
using Tallarel.Helpdesk.DomainModel;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Messages
{
	public class PrivateMessageStartTypingEvent : ASignalREvent
	{
		public PrivateMessageStartTypingEvent(int userId, int receiverId, Origin origin)
		{
			UserId = userId;
			ReceiverId = receiverId;
			Origin = origin;
		}

		public override EventType EventType => EventType.MessageTyping;
		public int ReceiverId { get; }
		public override string SubscriptionGroupName => $"{EventType}{ReceiverId}";
		public int UserId { get; }
	}
}
