/*
 * Selects users whose Id is in the given list, the same predicate as IdFilter; a constructor call
 * with no ids gives an empty array, so no user matches.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Users.Filters
{
    public class ReplacementUserFilter : IFilter<User>
    {
        private readonly int[] _userIds;

        public ReplacementUserFilter(params int[] userIds)
        {
            _userIds = userIds;
        }

        public Expression<Func<User, bool>> Filter
        {
            get
            {
                return u => _userIds.Contains(u.Id);
            }
        }
    }
}
