/*
 * Reacts to a PriorityAdded domain event by handing the injected SignalR context one
 * PrioritiesUpdatedEvent that carries the event's Origin.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Priorities.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Priorities;

namespace Tallarel.Helpdesk.Handlers.Priorities
{
	public class NotifyViaSignalROnPriorityAdded : IHandle<PriorityAdded>
	{
		private readonly ISignalRContext _signalRContext;

		public NotifyViaSignalROnPriorityAdded(ISignalRContext signalRContext)
		{
			_signalRContext = signalRContext;
		}

		public void Handle(PriorityAdded domainEvent)
		{
			// Only the collection-level event is raised, so the new priority's Id is not passed
			// on.
			_signalRContext.TrigerEvent(new PrioritiesUpdatedEvent(domainEvent.Origin));
		}
	}
}
