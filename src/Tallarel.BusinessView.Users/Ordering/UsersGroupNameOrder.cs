/*
 * Orders user groups by Name, ascending by default; UserGroupOrdering uses it both for an explicit
 * direction and as its fallback.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.Ordering
{
    public class UsersGroupNameOrder : AOrder<UserGroup, string>
    {
        public UsersGroupNameOrder( bool asc = true )
            : base( asc )
        {
        }


        public override Expression<Func<UserGroup, string>> OrderFunc
        {
            get { return group => group.Name; }
        }
    }
}
