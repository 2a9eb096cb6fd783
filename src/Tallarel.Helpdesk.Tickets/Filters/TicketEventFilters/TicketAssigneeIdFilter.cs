/*
 * Matches ticket events whose ticket is assigned to a given user.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters {
    public class TicketAssigneeIdFilter : IFilter<TicketEvent> {
        private readonly int _assigneeId;

        public TicketAssigneeIdFilter(int assigneeId) {
            _assigneeId = assigneeId;
        }

        public Expression<Func<TicketEvent, bool>> Filter {
            // An unassigned ticket has no Assignee, so the null check keeps it out before the id
            // is read.
            get { return ticketEvent => ticketEvent.Ticket.Assignee != null && ticketEvent.Ticket.Assignee.Id == _assigneeId; }
        }
    }
}
