/*
 * Keeps users whose Id appears among the ids passed to the constructor; calling it with no ids
 * gives an empty array, so no user matches.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.Filters
{
    public class IdFilter : IFilter<User>
    {
        private readonly int[] _userIds;

        public IdFilter( params int[] userIds )
        {
            _userIds = userIds;
        }


        public Expression<Func<User, bool>> Filter
        {
            get { return u => _userIds.Contains( u.Id ); }
        }
    }
}
