/*
 * Keeps users whose Enabled flag equals the constructor argument, which defaults to true; passing
 * false selects disabled users instead.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.Filters
{
    public class UserEnabledFilter : IFilter<User>
    {
        private readonly bool _enabled;

        public UserEnabledFilter( bool enabled = true )
        {
            _enabled = enabled;
        }


        public Expression<Func<User, bool>> Filter
        {
            get { return u => u.Enabled == _enabled; }
        }
    }
}
