/*
 * Room typing notice whose group joins the EventType text, RoomId and SenderId with no separator,
 * so each room and sender pair has its own group.
 */
using System;
using Tallarel.Helpdesk.DomainModel;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Messages
{
	public class GroupMessageStartTypingEvent : ASignalREvent
	{
		public GroupMessageStartTypingEvent(Guid roomId, int senderId, Origin origin)
		{
			RoomId = roomId;
			SenderId = senderId;
			Origin = origin;
		}

		public override EventType EventType => EventType.MessageTyping;
		public Guid RoomId { get;  }
		public int SenderId { get; }
		public override string SubscriptionGroupName => $"{EventType}{RoomId}{SenderId}";
	}
}
