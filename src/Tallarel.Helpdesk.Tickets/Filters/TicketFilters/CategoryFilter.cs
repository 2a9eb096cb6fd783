/*
 * Supplies an expression that keeps tickets whose category id is one of the Guids given to the
 * constructor, for use as a query predicate over tickets.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using TicketModel = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketFilters
{
    public class CategoryFilter : IFilter<TicketModel>
    {
        private readonly Guid[] _ids;

        public CategoryFilter(Guid[] ids)
        {
            _ids = ids;
        }

        public Expression<Func<TicketModel, bool>> Filter
        {
            get
            {
                // A single Guid becomes a plain equality test; zero or several Guids use Contains
                // on the array, so an empty array matches no ticket.
                if (_ids.Length == 1)
                {
                    var id = _ids.First();
                    return ticket => ticket.Category.Id == id;
                }
                else
                {
                    return ticket => _ids.Contains(ticket.Category.Id);
                }
            }
        }
    }
}
