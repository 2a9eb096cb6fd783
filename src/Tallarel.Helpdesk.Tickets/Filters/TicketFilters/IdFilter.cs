/*
 * Matches tickets whose id is in the given set. An empty set matches no ticket, and
 * TicketSpecification relies on this for unknown custom fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketFilters {
    public class IdFilter : IFilter<Ticket> {
        private readonly IEnumerable<Guid> _ids;

        public IdFilter(IEnumerable<Guid> ids) {
            _ids = ids;
        }

        public Expression<Func<Ticket, bool>> Filter {
            get { return ticket => _ids.Contains(ticket.Id); }
        }
    }
}
