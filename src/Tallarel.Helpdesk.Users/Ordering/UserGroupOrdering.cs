/*
 * Turns the requested Name direction into a name order: Asc gives ascending, any other set
 * direction gives descending, and None falls back to ascending.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Users.Ordering
{
    public class UserGroupOrdering : IOrdering<UserGroup>
    {
        public OrderDirection Name { get; set; }

        public IOrder<UserGroup> AsOrder()
        {
            return Name != OrderDirection.None
                       ? new UserGroupNameOrder(Name == OrderDirection.Asc)
                       : new UserGroupNameOrder();
        }
    }
}
