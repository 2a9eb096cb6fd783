/*
 * Reacts to a TicketAssignmentDeleted domain event by handing the injected SignalR context two
 * events, both carrying the event's Origin: a collection-level TicketAssignmentsUpdatedEvent, then
 * a TicketAssignmentUpdatedEvent for the deleted assignment.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.TicketAssignments;
using Tallarel.Helpdesk.TicketAssignments.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.TicketAssignment
{
	public class NotifyViaSignalROnTicketAssignmentDeleted : IHandle<TicketAssignmentDeleted>
	{
		private readonly ISignalRContext _signalRContext;

		public NotifyViaSignalROnTicketAssignmentDeleted(ISignalRContext signalRContext)
		{
			_signalRContext = signalRContext;
		}

		public void Handle(TicketAssignmentDeleted domainEvent)
		{
			_signalRContext.TrigerEvent(new TicketAssignmentsUpdatedEvent(domainEvent.Origin));
			// The deleted assignment's Id goes with Origin so this item-level event names which
			// assignment changed.
			_signalRContext.TrigerEvent(new TicketAssignmentUpdatedEvent(domainEvent.Origin, domainEvent.Id));
		}
	}
}
