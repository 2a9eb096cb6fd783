/*
 * Reacts to a PriorityUpdated domain event by handing the injected SignalR context a
 * PriorityUpdatedEvent for the changed item, then a collection-level PrioritiesUpdatedEvent, both
 * carrying the event's Origin.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Priorities.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Priorities;

namespace Tallarel.Helpdesk.Handlers.Priorities
{
	public class NotifyViaSignalROnPriorityUpdated : IHandle<PriorityUpdated>
	{
		private readonly ISignalRContext _signalRContext;

		public NotifyViaSignalROnPriorityUpdated(ISignalRContext signalRContext)
		{
			_signalRContext = signalRContext;
		}

		public void Handle(PriorityUpdated domainEvent)
		{
			// Here the item-level event goes first, the reverse of the order used for a removal.
			_signalRContext.TrigerEvent(new PriorityUpdatedEvent(domainEvent.Origin, domainEvent.Id));
			_signalRContext.TrigerEvent(new PrioritiesUpdatedEvent(domainEvent.Origin));
		}
	}
}
