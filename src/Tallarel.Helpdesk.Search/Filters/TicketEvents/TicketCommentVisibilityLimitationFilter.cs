/*
 * Limits ticket-comment events for an agent to comments on tickets that pass the supplied ticket
 * filter. When that filter is AllTicketsFilter, an always-true predicate is returned. Otherwise,
 * the predicate tests the event's ticket id against the ids of non-deleted matching tickets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.TicketVisibilityConditions.Filters;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Search.Filters.TicketEvents
{
    public class TicketCommentVisibilityLimitationFilter :
        IFilter<TicketCommentAddedEvent>
    {
        private readonly IFilter<Ticket> _ticketFilter;
        private readonly ITicketRepository _ticketRepository;

        public TicketCommentVisibilityLimitationFilter(User currentUser,
             IFilter<Ticket> ticketFilter, ITicketRepository ticketRepository)
        {
            // The check runs before any field is assigned, so no instance exists for non-agent
            // roles.
            if (currentUser.UserRoleHd != UserRoleHd.Agent)
                throw new ArgumentException<TicketCommentVisibilityLimitationFilter>(
                    "This limitation filter may be added only for Agent roleHd.",
                    ExceptionType.Undefined);
            _ticketFilter = ticketFilter;
            _ticketRepository = ticketRepository;
        }

        public Expression<Func<TicketCommentAddedEvent, bool>> Filter
        {
            get
            {
                // This is a type check only: it skips the repository query when every ticket is
                // visible.
                if (_ticketFilter is AllTicketsFilter)
                {
                    var filter = new TicketCommentVisibilityNoLimitationFilter();
                    return filter.Filter;

                }
                // These LINQ operators are deferred, so the ticket query is not run here. It runs
                // when the returned predicate is evaluated.
                var ticketsIds = _ticketRepository
                    .Get(new List<Expression<Func<Ticket, bool>>> { _ticketFilter.Filter })
                    .Where(t => !t.Deleted)
                    .Select(t => t.Id).Distinct();
                // A comment passes when its ticket's id is among the distinct, non-deleted ticket
                // ids.
                Expression<Func<TicketCommentAddedEvent, bool>> additionalFilter = tca => ticketsIds.Any(t => t == tca.Ticket.Id);
                return additionalFilter;
            }
        }
    }
}
