/*
 * Orders users by display name, using FullName when it is not an empty string and UserName
 * otherwise; the base class takes the direction, ascending by default.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Users.Ordering
{
    public class UserFullNameOrder : AOrder<User, string>
    {
        public UserFullNameOrder(bool asc = true)
            : base(asc)
        {
        }

        public override Expression<Func<User, string>> OrderFunc
        {
            get
            {
                return user => user.FullName != string.Empty
                    ? user.FullName
                    : user.UserName;
            }
        }

    }
}
