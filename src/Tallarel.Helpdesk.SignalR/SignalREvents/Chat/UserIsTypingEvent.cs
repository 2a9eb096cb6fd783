/*
 * Typing notice routed to a group built from the EventType text, then RoomId, then ReceiverId,
 * each left out when null.
 */
using System;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Chat
{
	public class UserIsTypingEvent : ASignalREvent
	{
		/// <summary>
		/// Stamps the creation time in UTC and starts unprocessed; the other constructor chains
		/// here, so both paths set these.
		/// </summary>
		public UserIsTypingEvent()
		{
			CreationDate = DateTime.UtcNow;
			IsProcessed = false;
		}

		public UserIsTypingEvent(int? receiverId, Guid? roomId, Origin origin) : this()
		{
			ReceiverId = receiverId;
			RoomId = roomId;
			Origin = origin;
		}

		public DateTime CreationDate { get; set; }
		public override EventType EventType => EventType.MessageTyping;
		public bool IsProcessed { get; set; }
		public int? ReceiverId { get; }
		public Guid? RoomId { get; }

		/// <summary>
		/// For example, a null RoomId and a ReceiverId of 5 give the EventType text followed by 5,
		/// and with both null only the EventType text remains.
		/// </summary>
		public override string SubscriptionGroupName => $"{EventType}{(RoomId.HasValue ? RoomId.Value.ToString() : string.Empty)}{(ReceiverId.HasValue ? ReceiverId.Value.ToString() : string.Empty)}";
	}
}
