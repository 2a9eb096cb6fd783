/*
 * Deletion notice with no override, so it goes to the group named by the EventType text alone, and
 * every subscriber sees each deletion identified by TicketDisplayId.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Tickets
{
	public class TicketDeletedEvent : ASignalREvent
	{
		public readonly int TicketDisplayId;
		public TicketDeletedEvent(OriginSnapshot origin, int ticketDisplayId)
		{
			Origin = origin;
			TicketDisplayId = ticketDisplayId;
		}
		public override EventType EventType => EventType.TicketDeleted;
	}
}
