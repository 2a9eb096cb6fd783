/*
 * Room change notice sent to the group named by the EventType text plus RoomId. RoomEvents is
 * stored as passed, without copying, so a lazy sequence is enumerated only when the event is
 * serialized.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Rooms
{
	public class RoomUpdatedEvent : ASignalREvent
	{
		public readonly IEnumerable<RoomEventDto> RoomEvents;
		public readonly Guid RoomId;

		public RoomUpdatedEvent(Guid roomId, IEnumerable<RoomEventDto> roomEvents, OriginSnapshot origin)
		{
			RoomId = roomId;
			RoomEvents = roomEvents;
			Origin = origin;
		}

		public override EventType EventType => EventType.RoomUpdated;
		public override string SubscriptionGroupName => $"{EventType}{RoomId}";
	}
}
