/*
 * Signals that the category list changed; with no override, it goes to the group named by the
 * EventType text alone.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Categories
{
	public class CategoriesUpdatedEvent : ASignalREvent
	{
		public CategoriesUpdatedEvent(OriginSnapshot origin)
		{
			Origin = origin;
		}

		public override EventType EventType => EventType.CategoriesUpdated;
	}
}
