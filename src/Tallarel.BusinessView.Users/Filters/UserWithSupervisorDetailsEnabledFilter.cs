/*
 * Keeps UserWithSupervisorDetails rows whose Enabled flag equals the constructor argument, true by
 * default, so passing false selects disabled entries.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.Domain.Model.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.Filters
{
    public class UserWithSupervisorDetailsEnabledFilter : IFilter<UserWithSupervisorDetails>
    {
        private readonly bool _enabled;

        public UserWithSupervisorDetailsEnabledFilter( bool enabled = true )
        {
            _enabled = enabled;
        }


        public Expression<Func<UserWithSupervisorDetails, bool>> Filter
        {
            get { return u => u.Enabled == _enabled; }
        }
    }
}
