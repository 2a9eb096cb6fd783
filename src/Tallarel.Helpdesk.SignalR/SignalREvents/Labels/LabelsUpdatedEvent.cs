/*
 * Signals that the label list changed and goes to the group named by the EventType text alone.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Labels
{
	public class LabelsUpdatedEvent : ASignalREvent
	{
		public LabelsUpdatedEvent(OriginSnapshot origin)
		{
			Origin = origin;
		}

		public override EventType EventType => EventType.LabelsUpdated;
	}
}
