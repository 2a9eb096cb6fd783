/*
 * Reuses a ticket filter on ticket events by applying the ticket predicate to each event's Ticket,
 * through the same expression injector that the comment-event filter uses.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters {
    public class TicketEventByTicketFilter : IFilter<TicketEvent> {
        private readonly Expression<Func<Ticket, bool>> _ticketFilterExpression;

        /// <summary>
        /// Reads the ticket filter's expression once, at construction.
        /// </summary>
        public TicketEventByTicketFilter(IFilter<Ticket> filter) {
            _ticketFilterExpression = filter.Filter;
        }

        public Expression<Func<TicketEvent, bool>> Filter {
            get { return new ExpressionInjector<TicketEvent, Ticket, bool>(te => te.Ticket, _ticketFilterExpression).InjectExpression(); }
        }
    }
}
