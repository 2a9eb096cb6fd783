/*
 * Matches ticket events whose id is in the supplied set; an empty set matches no event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters {
    public class IdFilter : IFilter<TicketEvent> {
        private readonly IEnumerable<Guid> _ids;

        public IdFilter(IEnumerable<Guid> ids) {
            // The sequence is kept as it is passed in, so it is read when the predicate runs, not
            // here.
            _ids = ids;
        }

        public Expression<Func<TicketEvent, bool>> Filter {
            get { return ticketEvent => _ids.Contains(ticketEvent.Id); }
        }
    }
}
