/*
 * Member-removed notice routed by the removed user's UserId, not by room, so that user's group
 * learns of it; RoomId travels only in the payload.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.RoomMembers
{
	public class RoomMemberRemovedEvent : ASignalREvent
	{
		public readonly Guid RoomId;
		public readonly int UserId;

		public RoomMemberRemovedEvent(int userId, Guid roomId, OriginSnapshot origin)
		{
			UserId = userId;
			RoomId = roomId;
			Origin = origin;
		}

		public override EventType EventType => EventType.RoomMemberRemoved;
		public override string SubscriptionGroupName => $"{EventType}{UserId}";
	}
}
