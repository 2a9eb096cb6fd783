/*
 * Signals that the ticket assignment list changed; with no override, it goes to the group named by
 * the EventType text alone.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.TicketAssignments
{
	public class TicketAssignmentsUpdatedEvent : ASignalREvent
	{
		public TicketAssignmentsUpdatedEvent(OriginSnapshot origin)
		{
			Origin = origin;
		}

		public override EventType EventType => EventType.TicketAssignmentsUpdated;
	}
}
