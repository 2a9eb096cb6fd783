/*
 * Pairs a ticket event's Id with its Type for the Events array of TicketUpdatedEvent.
 */
using System;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Tickets
{
    public class TicketEventForSignalREvent
    {
		public Guid Id { get; set;}
		public TicketEventType Type { get; set; }
	}
}
