/*
 * Signals that the priority list changed; with no override, it goes to the group named by the
 * EventType text alone.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Priorities
{
	public class PrioritiesUpdatedEvent : ASignalREvent
	{
		public PrioritiesUpdatedEvent(OriginSnapshot origin)
		{
			Origin = origin;
		}

		public override EventType EventType => EventType.PrioritiesUpdated;
	}
}
