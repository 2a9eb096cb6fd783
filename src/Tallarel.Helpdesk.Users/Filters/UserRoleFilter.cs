using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.Users.Filters
{
    public class UserRoleFilter : IFilter<User>
    {
        /// <summary>
        /// Roles accepted by this filter, taken as given from the constructor.
        /// </summary>
        private readonly UserRoleHd[] _userRoles;

        public UserRoleFilter(params UserRoleHd[] userRoles)
        {
            _userRoles = userRoles;
        }

        /// <summary>
        /// Matches users whose UserRoleHd is in the array. For example, new
        /// UserRoleFilter(UserRoleHd.Agent, UserRoleHd.Admin) keeps agents and admins. An empty
        /// array keeps none.
        /// </summary>
        public Expression<Func<User, bool>> Filter
        {
            get { return u => _userRoles.Contains(u.UserRoleHd); }
        }
    }
}
