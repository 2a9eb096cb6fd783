/*
 * Watcher list change sent to the ticket's group, named by the EventType text plus TicketId; the
 * constructor takes an Origin, not an OriginSnapshot.
 */
using System;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Tickets
{
	public class TicketWatchersUpdatedEvent : ASignalREvent
	{
		public readonly Guid TicketId;

		public TicketWatchersUpdatedEvent(Origin origin, Guid ticketId)
		{
			Origin = origin;
			TicketId = ticketId;
		}

		public override EventType EventType => EventType.TicketWatchersUpdated;

		public override string SubscriptionGroupName => $"{EventType}{TicketId}";
	}
}
