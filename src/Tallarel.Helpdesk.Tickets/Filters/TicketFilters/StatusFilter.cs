/*
 * Matches tickets by status, including the listed statuses by default or excluding them when
 * contains is false.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketFilters {
    public class StatusFilter : IFilter<Ticket> {
        private readonly bool _contains;
        private readonly TicketStatus[] _status;

        public StatusFilter(TicketStatus[] status, bool contains = true) {
            _status = status;
            _contains = contains;
        }

        public Expression<Func<Ticket, bool>> Filter {
            get {
                // A single status is compared by equality against a local copy; several statuses
                // go through Contains, which is negated when contains is false.
                if (_status.Length == 1) {
                    var status = _status[0];

                    if (_contains) return ticket => ticket.Status == status;
                    else return ticket => ticket.Status != status;
                }

                if (_contains) return ticket => _status.Contains(ticket.Status);
                else return ticket => !_status.Contains(ticket.Status);
            }
        }
    }
}
