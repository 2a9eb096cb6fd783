/*
 * Matches ticket events whose User has the given id.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters {
    public class TicketEventInitiatorFilter : IFilter<TicketEvent> {
        private readonly int _userId;

        public TicketEventInitiatorFilter(int userId) {
            _userId = userId;
        }

        public Expression<Func<TicketEvent, bool>> Filter {
            // Unlike OriginUserFilter, this does not check the origin type, so any event that
            // carries that user matches.
            get { return te => te.User.Id == _userId; }
        }
    }
}
