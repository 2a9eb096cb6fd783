/*
 * Signals that the automation list changed; with no override, it goes to the group named by the
 * EventType text alone.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Automations
{
	public class AutomationsUpdatedEvent : ASignalREvent
	{
		public AutomationsUpdatedEvent(OriginSnapshot origin)
		{
			Origin = origin;
		}

		public override EventType EventType => EventType.AutomationsUpdated;
	}
}
