/*
 * Watcher-added notice sent to the ticket's group, named by the EventType text plus TicketId;
 * EventId is a settable property carried in the payload.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Tickets
{
	public class TicketWatcherAddedEvent : ASignalREvent
	{
		public readonly Guid TicketId;
		public TicketWatcherAddedEvent(OriginSnapshot origin, Guid ticketId, Guid eventId)
		{
			Origin = origin;
			TicketId = ticketId;
			EventId = eventId;
		}
		public Guid EventId { get; set; }
		public override EventType EventType => EventType.TicketWatchersAdded;
		public override string SubscriptionGroupName => $"{EventType}{TicketId}";
	}
}
