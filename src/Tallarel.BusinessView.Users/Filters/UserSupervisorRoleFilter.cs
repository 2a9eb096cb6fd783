/*
 * Selects users by whether they have any subordinates: with true, users whose AllSubordinates is
 * non-empty; with false, users with none.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.Filters
{
    public class UserSupervisorRoleFilter : IFilter<User>
    {
        private readonly bool _isSupervisor;

        public UserSupervisorRoleFilter( bool isSupervisor = true )
        {
            _isSupervisor = isSupervisor;
        }


        public Expression<Func<User, bool>> Filter
        {
            // Comparing Any() to the flag lets one predicate cover both roles.
            get { return u => u.AllSubordinates.Any() == _isSupervisor; }
        }
    }
}
