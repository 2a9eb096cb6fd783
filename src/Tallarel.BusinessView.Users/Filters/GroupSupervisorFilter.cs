/*
 * Restricts groups to those the groups service returns for a supervisor, taking the group ids once
 * in the constructor and matching later queries against that fixed set.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.BusinessView.Domain.Interface.Users.Group;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.Filters
{
    public class GroupSupervisorFilter : IFilter<UserGroup>
    {
        private readonly int[] _groupsManagedBy;


        public GroupSupervisorFilter( int idUserSupervisor, IGroupsService groupsService )
        {
            _groupsManagedBy = groupsService
                .GetGroupsBySupervisor( idUserSupervisor, false )
                .Select( g => g.Id )
                .ToArray();
        }


        public Expression<Func<UserGroup, bool>> Filter
        {
            get
            {
                // No managed groups means no group matches.
                if ( _groupsManagedBy.Length == 0 )
                    return u => false;

                if ( _groupsManagedBy.Length == 1 )
                {
                    // A single id is copied to a local so the predicate is a plain equality
                    // instead of a Contains over the array.
                    var gid = _groupsManagedBy[0];
                    return u => u.Id == gid;
                }

                return u => _groupsManagedBy.Contains( u.Id );
            }
        }
    }
}
