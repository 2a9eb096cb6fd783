/*
 * Turns per-column sort directions for ticket events into a single IOrder. AsOrder checks
 * CreationDate, then TicketSubject, then UserFullName, and returns an order for the first that is
 * not None, so only one column ever sorts. Asc maps to ascending and any other non-None value maps
 * to descending.
 */
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.Tickets.Ordering.TicketEventOrdering;

namespace Tallarel.Helpdesk.Tickets
{
    public class TicketEventOrdering : IOrdering<TicketEvent>
    {
        public OrderDirection CreationDate { get; set; }
        public OrderDirection TicketSubject { get; set; }
        public OrderDirection UserFullName { get; set; }

        public IOrder<TicketEvent> AsOrder()
        {
            if (CreationDate != OrderDirection.None)
            {
                return new CreationDateOrder(CreationDate == OrderDirection.Asc);
            }
            if (TicketSubject != OrderDirection.None)
            {
                return new TicketSubjectOrder(TicketSubject == OrderDirection.Asc);
            }
            if (UserFullName != OrderDirection.None)
            {
                return new UserFullNameOrder(UserFullName == OrderDirection.Asc);
            }
            // With all three set to None, events come newest first.
            return new CreationDateOrder(false);
        }
    }
}
