/*
 * Adds a local access check to the inherited login. Once the base login returns a ticket, the
 * session's user id is looked up among live local users. The ticket is handed back only when that
 * user has SmartTime access.
 */
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.Core.App.Service.Users;
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.nVision.Web.Exceptions;
using System.Linq;

namespace Tallarel.BusinessView.App.Service.Users
{
    public class AuthenticationService : AuthenticationServiceBase
    {
        private readonly ILocalUserRepository _localUserRepository;

        public AuthenticationService(
            IAuthenticationRemoteModule remote, 
            ILocalUserRepository localUserRepository, 
            IUserSession userSession) : base(remote, userSession)
        {
            _localUserRepository = localUserRepository;
        }

        public override string LoginUser(string emailOrUsername, string password, string domain, bool rememberMe)
        {
            var ticket = base.LoginUser(emailOrUsername, password, domain, rememberMe);

            // Waits on the asynchronous lookup. If no user id is found for the ticket, the method
            // returns null rather than throwing.
            var userId = GetSessionUserId(ticket).Result;
            if (!userId.HasValue)
            {
                return null;
            }

            // GetAll hides deleted and merged users, so such a user gets the forbidden error here.
            var user = _localUserRepository.GetAll().SingleOrDefault(u => u.Id == userId.Value);
            if (user != null && user.HasAccessToSmartTime)
            {
                return ticket;
            }

            throw new ForbiddenException("Access to SmartTime module is forbidden");
        }
    }
}
