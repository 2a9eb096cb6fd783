/*
 * Filter matching users whose Id appears in the array given at construction. An empty array
 * matches no user.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.Users.Filters
{
    public class UserIdFilter : IFilter<User>
    {
        private readonly int[] _userIds;

        /// <summary>
        /// The params array allows a call such as new UserIdFilter(3, 7), which matches users 3 and
        /// 7.
        /// </summary>
        public UserIdFilter(params int[] userIds)
        {
            _userIds = userIds;
        }

        public Expression<Func<User, bool>> Filter
        {
            get { return u => _userIds.Contains(u.Id); }
        }
    }
}
