/*
 * Turns the requested FullName direction into a display-name order: Asc gives ascending, any other
 * set direction gives descending, and None falls back to ascending.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Users.Ordering
{
    public class UserOrdering : IOrdering<User>
    {
        public OrderDirection FullName { get; set; }

        public IOrder<User> AsOrder()
        {
            return FullName != OrderDirection.None
                       ? new UserFullNameOrder(FullName == OrderDirection.Asc)
                       : new UserFullNameOrder();
        }
    }
}
