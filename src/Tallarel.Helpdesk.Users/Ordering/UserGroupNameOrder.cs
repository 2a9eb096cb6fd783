/*
 * Orders user groups by Name, passing the direction to the base class; it sorts ascending unless
 * false is given to the constructor.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Users.Ordering
{
    public class UserGroupNameOrder : AOrder<UserGroup, string>
    {
        public UserGroupNameOrder(bool asc = true)
            : base(asc)
        {
        }

        public override Expression<Func<UserGroup, string>> OrderFunc
        {
            get
            {
                return group => group.Name;
            }
        }
    }
}
