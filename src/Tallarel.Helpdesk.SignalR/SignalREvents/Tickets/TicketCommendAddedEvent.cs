/*
 * Comment notice routed by UserId rather than by ticket, so it reaches that user's group; the
 * EventIds array is kept as passed and sent in the payload.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Tickets
{
	public class TicketCommendAddedEvent : ASignalREvent
	{
		public readonly Guid[] EventIds;
		public readonly int UserId;

		public TicketCommendAddedEvent(OriginSnapshot origin, int userId, Guid[] eventIds)
		{
			Origin = origin;
			UserId = userId;
			EventIds = eventIds;
		}

		public override EventType EventType => EventType.TicketCommentAdded;
		public override string SubscriptionGroupName => $"{EventType}{UserId}";
	}
}
