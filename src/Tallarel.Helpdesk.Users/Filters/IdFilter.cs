/*
 * Selects entities whose Id is among the ids given at construction; the generic form works for any
 * IEntity<int>, and the non-generic IdFilter fixes the type to User.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Users.Filters
{
    public class IdFilter<T> : IFilter<T> where T : IEntity<int>
    {
        private readonly int[] _userIds;

        /// <summary>
        /// Calling this with no ids gives an empty array, so Contains never matches and the filter
        /// returns nothing.
        /// </summary>
        public IdFilter(params int[] userIds)
        {
            _userIds = userIds;
        }

        public Expression<Func<T, bool>> Filter
        {
            get
            {
                return u => _userIds.Contains(u.Id);
            }
        }
    }

    public class IdFilter : IdFilter<User>
    {
        public IdFilter(params int[] userIds)
            : base(userIds)
        {
        }
    }
}
