/*
 * Picks a single sort for group details from three direction settings, checked in the order name,
 * user count, supervisor; the first one set wins and the rest are ignored.
 */
using Tallarel.BusinessView.Domain.Model.Users.Group;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.Ordering
{
    public class UserGroupDetailsOrdering : IOrdering<UserGroupDetails>
    {
        public OrderDirection Name { get; set; }
        public OrderDirection Supervisor { get; set; }
        public OrderDirection UsersCount { get; set; }


        public IOrder<UserGroupDetails> AsOrder()
        {
            if ( Name != OrderDirection.None )
                return new UsersGroupDetailsNameOrder( Name == OrderDirection.Asc );

            if ( UsersCount != OrderDirection.None )
                return new UsersGroupDetailsCountOrder( UsersCount == OrderDirection.Asc );

            if ( Supervisor != OrderDirection.None )
                return new UsersGroupDetailsSupervisorOrder( Supervisor == OrderDirection.Asc );

            // With nothing set, groups sort by name ascending. Example: UsersCount Desc with
            // Supervisor Asc gives count descending only.
            return new UsersGroupDetailsNameOrder();
        }
    }
}
