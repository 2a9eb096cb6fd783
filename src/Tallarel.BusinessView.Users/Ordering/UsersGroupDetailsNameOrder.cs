/*
 * Orders group details by Name, ascending by default; UserGroupDetailsOrdering uses it both when
 * Name is set and as its fallback.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.Domain.Model.Users.Group;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.Ordering
{
    public class UsersGroupDetailsNameOrder : AOrder<UserGroupDetails, string>
    {
        public UsersGroupDetailsNameOrder( bool asc = true )
            : base( asc )
        { }


        public override Expression<Func<UserGroupDetails, string>> OrderFunc
        {
            get { return group => group.Name; }
        }
    }
}
