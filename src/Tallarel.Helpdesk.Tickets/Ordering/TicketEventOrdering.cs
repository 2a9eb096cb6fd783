/*
 * Picks one sort for ticket events from three direction properties. The first one set, checked in
 * the order creation date, ticket subject, user full name, wins and the rest are ignored.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.Tickets.Ordering.TicketEventsOrdering;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering
{
    public class TicketEventOrdering : IOrdering<TicketEvent>
    {
        public OrderDirection CreationDate { get; set; }

        public OrderDirection TicketSubject { get; set; }

        public OrderDirection UserFullName { get; set; }

        /// <summary>
        /// Converts an object into an order object that is to be used when converting a queryable resource
        /// </summary>
        public IOrder<TicketEvent> AsOrder()
        {
            if (CreationDate != OrderDirection.None)
                return new CreationDateOrder(CreationDate == OrderDirection.Asc);

            if (TicketSubject != OrderDirection.None)
                return new TicketSubjectOrder(TicketSubject == OrderDirection.Asc);

            if (UserFullName != OrderDirection.None)
                return new UserFullNameOrder(UserFullName == OrderDirection.Asc);

            // When all three are None, this falls back to creation-date order with the ascending
            // flag false.
            return new CreationDateOrder(false);
        }
    }
}
