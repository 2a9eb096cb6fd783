/*
 * Matches ticket events that belong to the ticket with the given id, comparing against the event's
 * Ticket.Id.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters {
    public class TicketIdFilter : IFilter<TicketEvent> {
        private readonly Guid _ticketId;

        public TicketIdFilter(Guid ticketId) {
            _ticketId = ticketId;
        }

        public Expression<Func<TicketEvent, bool>> Filter {
            get { return e => e.Ticket.Id == _ticketId; }
        }
    }
}
