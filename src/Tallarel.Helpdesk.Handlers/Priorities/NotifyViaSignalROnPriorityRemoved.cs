/*
 * Reacts to a PriorityRemoved domain event by handing the injected SignalR context two events,
 * both carrying the event's Origin: a collection-level PrioritiesUpdatedEvent, then a
 * PriorityUpdatedEvent for the removed item.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Priorities.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Priorities;

namespace Tallarel.Helpdesk.Handlers.Priorities
{
	public class NotifyViaSignalROnPriorityRemoved : IHandle<PriorityRemoved>
	{
		private readonly ISignalRContext _signalRContext;

		public NotifyViaSignalROnPriorityRemoved(ISignalRContext signalRContext)
		{
			_signalRContext = signalRContext;
		}

		public void Handle(PriorityRemoved domainEvent)
		{
			_signalRContext.TrigerEvent(new PrioritiesUpdatedEvent(domainEvent.Origin));
			// The removed priority's Id travels with Origin so this item-level event names which
			// priority changed.
			_signalRContext.TrigerEvent(new PriorityUpdatedEvent(domainEvent.Origin, domainEvent.Id));
		}
	}
}
