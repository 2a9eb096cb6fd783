/*
 * Matches ticket events whose origin type is one of the given types.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters {
    public class OriginTypeFilter : IFilter<TicketEvent> {
        private readonly OriginType[] _originTypes;

        public OriginTypeFilter(OriginType[] originTypes) {
            _originTypes = originTypes;
        }

        public Expression<Func<TicketEvent, bool>> Filter
        {
            get
            {
                // A single type is tested with plain equality against a value held in a local,
                // instead of an array Contains.
                if (_originTypes.Length == 1)
                {
                    var ot = _originTypes[0];
                    return te => te._originType == ot;
                }
                // An empty array matches no event; TicketEventSpecification creates this filter
                // only for a non-empty array.
                return te => _originTypes.Contains(te._originType);
            }
        }
    }
}
