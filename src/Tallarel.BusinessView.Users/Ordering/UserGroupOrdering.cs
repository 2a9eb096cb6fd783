/*
 * Turns the Name direction into a group name order; None falls back to ascending name order, so an
 * order is always returned.
 */
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.Ordering
{
    public class UserGroupOrdering : IOrdering<UserGroup>
    {
        public OrderDirection Name { get; set; }


        public IOrder<UserGroup> AsOrder()
        {
            if ( Name != OrderDirection.None )
                return new UsersGroupNameOrder( Name == OrderDirection.Asc );

            return new UsersGroupNameOrder();
        }
    }
}
