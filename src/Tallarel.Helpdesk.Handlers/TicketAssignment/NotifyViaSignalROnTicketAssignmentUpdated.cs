/*
 * Reacts to a TicketAssignmentUpdated domain event by handing the injected SignalR context a
 * TicketAssignmentUpdatedEvent for the changed assignment, then a collection-level
 * TicketAssignmentsUpdatedEvent, both carrying the event's Origin.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.TicketAssignments;
using Tallarel.Helpdesk.TicketAssignments.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.TicketAssignment
{
	public class NotifyViaSignalROnTicketAssignmentUpdated : IHandle<TicketAssignmentUpdated>
	{
		private readonly ISignalRContext _signalRContext;

		public NotifyViaSignalROnTicketAssignmentUpdated(ISignalRContext signalRContext)
		{
			_signalRContext = signalRContext;
		}

		public void Handle(TicketAssignmentUpdated domainEvent)
		{
			// The item-level event goes first here, the reverse of the deletion handler's order.
			_signalRContext.TrigerEvent(new TicketAssignmentUpdatedEvent(domainEvent.Origin, domainEvent.Id));
			_signalRContext.TrigerEvent(new TicketAssignmentsUpdatedEvent(domainEvent.Origin));
		}
	}
}
