/*
 * Maps per-column sort directions for tickets to a single IOrder. AsOrder tests the columns in a
 * fixed precedence that differs from the declaration order: DisplayId, Status, Subject,
 * CreationDate, LastUpdateDate, Category, Priority, Assignee, Requester. It returns an order for
 * the first column whose direction is not None, so when two columns are set, only the earlier one
 * sorts. Asc maps to ascending, and any other non-None value maps to descending.
 */
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets.Ordering.TicketOrdering;

namespace Tallarel.Helpdesk.Tickets
{
    public class TicketOrdering : IOrdering<Ticket>
    {
        public OrderDirection DisplayId { get; set; }
        public OrderDirection Status { get; set; }
        public OrderDirection Subject { get; set; }
        public OrderDirection Category { get; set; }
        public OrderDirection Priority { get; set; }
        public OrderDirection CreationDate { get; set; }
        public OrderDirection LastUpdateDate { get; set; }
        /// <summary>
        /// Not a direction: read only when LastUpdateDate is the chosen column, where it switches
        /// the key to the end-user date.
        /// </summary>
        public bool LastUpdateDateForEndUser { get; set; }
        public OrderDirection Assignee { get; set; }
        public OrderDirection Requester { get; set; }


        public IOrder<Ticket> AsOrder()
        {
            if (DisplayId != OrderDirection.None)
            {
                return new DisplayIdOrder(DisplayId == OrderDirection.Asc);
            }
            if (Status != OrderDirection.None)
            {
                return new StatusOrder(Status == OrderDirection.Asc);
            }
            if (Subject != OrderDirection.None)
            {
                return new SubjectOrder(Subject == OrderDirection.Asc);
            }
            if (CreationDate != OrderDirection.None)
            {
                return new CreationDateOrder(CreationDate == OrderDirection.Asc);
            }
            if (LastUpdateDate != OrderDirection.None)
            {
                // Passes the end-user flag through so that LastUpdateDateOrder can pick which date
                // property to sort on.
                return new LastUpdateDateOrder(LastUpdateDate == OrderDirection.Asc, LastUpdateDateForEndUser );
            }
            if (Category != OrderDirection.None)
            {
                return new CategoryOrder(Category == OrderDirection.Asc);
            }
            if (Priority != OrderDirection.None)
            {
                return new PriorityOrder(Priority == OrderDirection.Asc);
            }
            if (Assignee != OrderDirection.None)
            {
                return new AssigneeOrder(Assignee == OrderDirection.Asc);
            }
            if (Requester != OrderDirection.None)
            {
                return new RequesterOrder(Requester == OrderDirection.Asc);
            }
            // No column is set, so the result falls back to DisplayId ascending, the
            // DisplayIdOrder default.
            return new DisplayIdOrder();
        }
    }
}
