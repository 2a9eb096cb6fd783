/*
 * Lets a ticket filter select comment-added events by applying its predicate to each event's
 * ticket.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters {
    public class TicketCommentAddedEventByTicketFilter : IFilter<TicketCommentAddedEvent> {
        private readonly Expression<Func<Ticket, bool>> _ticketFilterExpression;

        public TicketCommentAddedEventByTicketFilter(IFilter<Ticket> filter) {
            // The ticket predicate is read once, at construction.
            _ticketFilterExpression = filter.Filter;
        }

        public Expression<Func<TicketCommentAddedEvent, bool>> Filter {
            // Yields a predicate over comment events, built from te.Ticket and the stored ticket
            // predicate.
            get { return new ExpressionInjector<TicketCommentAddedEvent, Ticket, bool>(te => te.Ticket, _ticketFilterExpression).InjectExpression(); }
        }
    }
}
