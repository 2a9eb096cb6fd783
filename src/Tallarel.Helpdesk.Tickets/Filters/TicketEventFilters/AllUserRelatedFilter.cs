/*
 * Builds a ticket event predicate that matches when a given user is tied to the event or to its
 * ticket in any of five ways, joined with OR.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters {
    public class AllUserRelatedFilter : IFilter<TicketEvent> {
        private readonly int _userId;

        public AllUserRelatedFilter(int userId) {
            _userId = userId;
        }

        public Expression<Func<TicketEvent, bool>> Filter {
            get {
                // For user 7, an event matches if user 7 initiated it with a user origin, or is
                // the ticket's assignee, requester, a watcher or an approver.
                return new OrExpressionsAggregator<TicketEvent>(e => e._originType == OriginType.User && e.User.Id == _userId,
                    e => e.Ticket.Assignee.Id == _userId,
                    e => e.Ticket.Requester.Id == _userId,
                    e => e.Ticket.Watchers.Select(w => w.Id).Contains(_userId),
                    e => e.Ticket.Approvers.Select(w => w.User.Id).Contains(_userId)).Aggregate();
            }
        }
    }
}
