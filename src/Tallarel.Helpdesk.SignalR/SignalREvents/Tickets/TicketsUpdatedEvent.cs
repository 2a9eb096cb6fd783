/*
 * Signals that the ticket list changed and goes to the group named by the EventType text alone.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Tickets
{
	public class TicketsUpdatedEvent : ASignalREvent
	{
		public TicketsUpdatedEvent(OriginSnapshot origin)
		{
			Origin = origin;
		}

		public override EventType EventType => EventType.TicketsUpdated;
	}
}
