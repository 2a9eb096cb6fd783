/*
 * Defines ordering of users by FullName, ascending unless false is passed; the direction itself is
 * handled by the AOrder base class.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.Ordering
{
    public class UserFullNameOrder : AOrder<User, string>
    {
        public UserFullNameOrder( bool asc = true )
            : base( asc )
        { }


        public override Expression<Func<User, string>> OrderFunc
        {
            get { return user => user.FullName; }
        }
    }
}
