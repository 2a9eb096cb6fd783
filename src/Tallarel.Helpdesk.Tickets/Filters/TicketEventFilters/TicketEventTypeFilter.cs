/*
 * Matches ticket events by type: either those whose type is in a list or, with negation, those
 * whose type is not.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters {
    public class TicketEventTypeFilter : IFilter<TicketEvent> {
        private readonly bool _negation;
        private readonly TicketEventType[] _ticketEventType;

        public TicketEventTypeFilter(TicketEventType[] ticketEventType, bool negation = false) {
            _ticketEventType = ticketEventType;
            _negation = negation;
        }

        public Expression<Func<TicketEvent, bool>> Filter {
            get {
                // A single type is compared directly against a local copy; more than one type goes
                // through Contains.
                if (_ticketEventType.Length == 1) {
                    var te = _ticketEventType[0];
                    if (_negation) {
                        return ticketEvent => ticketEvent.Type != te;
                    }
                    return ticketEvent => ticketEvent.Type == te;
                }
                // For types [A, B] with negation, an event of type C matches and an event of type
                // A does not. An empty list with negation matches every event.
                if (_negation) {
                    return ticketEvent => !_ticketEventType.Contains(ticketEvent.Type);
                }
                return ticketEvent => _ticketEventType.Contains(ticketEvent.Type);
            }
        }
    }
}
