/*
 * Orders group details by the supervisor's full name; the constructor has no default, so callers
 * must state the direction.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.Domain.Model.Users.Group;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.Ordering
{
    public class UsersGroupDetailsSupervisorOrder : AOrder<UserGroupDetails, string>
    {
        public UsersGroupDetailsSupervisorOrder( bool asc )
            : base( asc )
        {
        }


        public override Expression<Func<UserGroupDetails, string>> OrderFunc
        {
            get
            {
                // Groups without a supervisor take the empty string as their key instead of a
                // missing value.
                return group => group.SupervisorUser != null
                    ? group.SupervisorUser.FullName
                    : string.Empty;
            }
        }
    }
}
