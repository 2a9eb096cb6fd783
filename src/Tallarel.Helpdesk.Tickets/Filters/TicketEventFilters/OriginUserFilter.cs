/*
 * Matches ticket events that a given user originated.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters {
    public class OriginUserFilter : IFilter<TicketEvent> {
        private readonly int _userId;

        public OriginUserFilter(int userId) {
            _userId = userId;
        }

        public Expression<Func<TicketEvent, bool>> Filter {
            // Both parts must hold, so an event from another origin is excluded even when its User
            // has the same id.
            get { return e => e._originType == OriginType.User && e.User.Id == _userId; }
        }
    }
}
