/*
 * Reacts to a TicketAssignmentAdded domain event by handing the injected SignalR context one
 * TicketAssignmentsUpdatedEvent that carries the event's Origin.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.TicketAssignments;
using Tallarel.Helpdesk.TicketAssignments.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.TicketAssignment
{
	public class NotifyViaSignalROnTicketAssignmentAdded : IHandle<TicketAssignmentAdded>
	{
		private readonly ISignalRContext _signalRContext;

		public NotifyViaSignalROnTicketAssignmentAdded(ISignalRContext signalRContext)
		{
			_signalRContext = signalRContext;
		}

		public void Handle(TicketAssignmentAdded domainEvent)
		{
			// As with priority additions, no per-item event is raised, so the new assignment's Id
			// is not passed on.
			_signalRContext.TrigerEvent(new TicketAssignmentsUpdatedEvent(domainEvent.Origin));
		}
	}
}
