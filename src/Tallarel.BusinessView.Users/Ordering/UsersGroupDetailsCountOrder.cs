/*
 * Orders group details by their UsersCount, ascending unless false is passed to the constructor.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.Domain.Model.Users.Group;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.Ordering
{
    public class UsersGroupDetailsCountOrder : AOrder<UserGroupDetails, int>
    {
        public UsersGroupDetailsCountOrder( bool asc = true )
            : base( asc )
        {
        }


        public override Expression<Func<UserGroupDetails, int>> OrderFunc
        {
            get { return group => group.UsersCount; }
        }
    }
}
