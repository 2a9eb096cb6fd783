/*
 * Keeps UserWithSupervisorDetails rows whose IsSupervisor flag equals the constructor argument;
 * the default true selects supervisors and false selects non-supervisors.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.Domain.Model.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.Filters
{
    public class UserWithSupervisorDetailsRoleFilter : IFilter<UserWithSupervisorDetails>
    {
        private readonly bool _isSupervisor;

        public UserWithSupervisorDetailsRoleFilter( bool isSupervisor = true )
        {
            _isSupervisor = isSupervisor;
        }


        public Expression<Func<UserWithSupervisorDetails, bool>> Filter
        {
            get { return u => u.IsSupervisor == _isSupervisor; }
        }
    }
}
