/*
 * Signals that a VNC session started on a ticket and is sent to the group named by the EventType
 * text plus TicketId.
 */
using System;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Tickets
{
	public class TicketVncSessionStartedEvent : ASignalREvent
	{
		public readonly Guid TicketId;

		public TicketVncSessionStartedEvent(OriginSnapshot origin, Guid ticketId)
		{
			Origin = origin;
			TicketId = ticketId;
		}

		public override EventType EventType => EventType.VncSessionStarted;

		public override string SubscriptionGroupName => $"{EventType}{TicketId}";
	}
}
