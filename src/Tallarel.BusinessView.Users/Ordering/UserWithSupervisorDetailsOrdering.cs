/*
 * Maps the FullName direction onto the display-name order that falls back to UserName; when the
 * direction is None the order is ascending, so a sort is always supplied.
 */
using Tallarel.BusinessView.Domain.Model.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.Ordering
{
    public class UserWithSupervisorDetailsOrdering : IOrdering<UserWithSupervisorDetails>
    {
        public OrderDirection FullName { get; set; }


        public IOrder<UserWithSupervisorDetails> AsOrder()
        {
            if ( FullName != OrderDirection.None )
                return new UserWithSupervisorDetailsFullNameOrder( FullName == OrderDirection.Asc );

            return new UserWithSupervisorDetailsFullNameOrder();
        }
    }
}
