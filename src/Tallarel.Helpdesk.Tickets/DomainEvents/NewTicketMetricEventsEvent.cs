/*
 * Domain event that records only the id of a ticket, taken from the ticket at construction,
 * without keeping the ticket itself.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Tickets.DomainEvents
{
    public class NewTicketMetricEventsEvent : IDomainEvent
    {
        public NewTicketMetricEventsEvent(Ticket ticket)
        {
            TicketId = ticket.Id;
        }

        protected NewTicketMetricEventsEvent()
        {
            
        }

        public Guid TicketId { get; private set; }
    }
}
