/*
 * Turns a FullName direction into a user full-name order for users in a group; None falls back to
 * ascending.
 */
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.Ordering
{
    public class UsersInGroupOrdering : IOrdering<User>
    {
        public OrderDirection FullName { get; set; }


        public IOrder<User> AsOrder()
        {
            if ( FullName != OrderDirection.None )
                return new UserFullNameOrder( FullName == OrderDirection.Asc );

            return new UserFullNameOrder();
        }
    }
}
