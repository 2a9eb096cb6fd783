/*
 * Module-specific authentication service with no behaviour of its own; it only passes the remote
 * authentication module and user session to the base class.
 */
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.Core.App.Service.Users;
using Tallarel.SecurityDashboard.DomainModel.Users;

namespace Tallarel.SecurityDashboard.App.Service.Users
{
    public class AuthenticationService : AuthenticationServiceBase
    {
        public AuthenticationService(
            IAuthenticationRemoteModule remote, IUserSession userSession) : base(remote, userSession)
        {
        }
    }
}
