/*
 * Sorts tickets by last update date and chooses between two date properties:
 * LastUpdateDateForEndUser for the end-user view, and LastUpdateDate for any other caller.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Ordering.TicketsOrdering
{
    public class LastUpdateDateOrder : IOrder<Ticket>
    {
        public bool Ascending { get; set; }

        public bool IsEndUser { get; set; }

        public LastUpdateDateOrder(bool asc = true, bool isEndUser = false)
        {
            Ascending = asc;
            IsEndUser = isEndUser;
        }
        
        public IOrderedQueryable<Ticket> Order(IQueryable<Ticket> list)
        {
            // Both flags have public setters, so they can change after construction; each Order
            // call reads their current values.
            if (IsEndUser)
            {
                return Ascending ? list.OrderBy(t => t.LastUpdateDateForEndUser) : list.OrderByDescending(t => t.LastUpdateDateForEndUser);

            }
    
            return Ascending ? list.OrderBy(t => t.LastUpdateDate) : list.OrderByDescending(t => t.LastUpdateDate);
        }
    }
}
