/*
 * Signals a change to one ticket assignment; the group name is the EventType text followed by
 * TicketAssignmentId, so each assignment has its own group.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.TicketAssignments
{
	public class TicketAssignmentUpdatedEvent : ASignalREvent
	{
		public readonly Guid TicketAssignmentId;
		public TicketAssignmentUpdatedEvent(OriginSnapshot origin, Guid ticketAssignmentId)
		{
			Origin = origin;
			TicketAssignmentId = ticketAssignmentId;
		}
		
		public override EventType EventType => EventType.TicketAssignmentUpdated;
		public override string SubscriptionGroupName => $"{EventType}{TicketAssignmentId}";
	}
}
