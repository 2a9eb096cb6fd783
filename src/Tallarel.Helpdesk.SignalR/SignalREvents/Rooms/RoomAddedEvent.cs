/*
 * Room creation notice routed by the member id, which is held in a private field, so Json.NET
 * leaves it out of the payload while RoomId and Title are sent.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Rooms
{
	public class RoomAddedEvent : ASignalREvent
	{
		public readonly Guid RoomId;
		public readonly string Title;
		private readonly int _memberId;

		public RoomAddedEvent(OriginSnapshot origin, Guid roomId, int memberId, string title)
		{
			Origin = origin;
			RoomId = roomId;
			Title = title;
			_memberId = memberId;
		}

		public override EventType EventType => EventType.RoomAdded;
		public override string SubscriptionGroupName => $"{EventType}{_memberId}";
	}
}
