/*
 * Supplies an expression that keeps tickets whose requester id is one of the ids given to the
 * constructor, for use as a query predicate over tickets.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using TicketModel = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketFilters
{
    public class RequesterIdFilter : IFilter<TicketModel>
    {
        private readonly int[] _ids;

        public RequesterIdFilter(int[] ids)
        {
            _ids = ids;
        }

        public Expression<Func<TicketModel, bool>> Filter
        {
            get
            {
                // One id becomes a plain equality test against a captured local; zero or several
                // ids use Contains on the array, so an empty array matches no ticket.
                if (_ids.Length == 1)
                {
                    var id = _ids.First();
                    return ticket => ticket.Requester.Id == id;
                }
                else
                {
                    return ticket => _ids.Contains(ticket.Requester.Id);
                }
            }
        }
    }
}
