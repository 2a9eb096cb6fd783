/*
 * Sorts tickets by last update date, choosing between two date properties on the ticket. Order
 * reads IsEndUser to pick LastUpdateDateForEndUser or LastUpdateDate, then reads Ascending to pick
 * OrderBy or OrderByDescending. Both flags are settable after construction and are read again on
 * each call.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketOrdering
{
    public class LastUpdateDateOrder: IOrder<Ticket>
    {
        public bool Ascending { get; set; }
        /// <summary>
        /// Switches the key to the end-user date; false by default, which sorts on LastUpdateDate.
        /// </summary>
        public bool IsEndUser { get; set; }

        public LastUpdateDateOrder(bool asc = true, bool isEndUser = false)
        {
            Ascending = asc;
            IsEndUser = isEndUser;
        }

        public IOrderedQueryable<Ticket> Order(IQueryable<Ticket> list)
        {
            if (IsEndUser)
            {
                if (!Ascending)
                {
                    return list.OrderByDescending(t => t.LastUpdateDateForEndUser);
                }
                return list.OrderBy(t => t.LastUpdateDateForEndUser);
            }
            if(!Ascending)
            {
                return list.OrderByDescending(t => t.LastUpdateDate);
            }
            return list.OrderBy(t => t.LastUpdateDate);
        }
    }
}
