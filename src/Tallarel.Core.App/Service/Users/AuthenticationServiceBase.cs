/*
 * Exposes authentication by delegating domain listing, login and logout to a remote module, and
 * session-to-user lookup to a user session. Login results go through ThrowOrGetResult with
 * GetException, which turns a LoginUserError into an exception whose message is the error's name.
 * GetSessionUserId and LoginUser are virtual, so derived services can replace them.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.Core.Domain.Model.Courier.Results;
using Tallarel.Core.Domain.Model.Courier.Users;
using Tallarel.nVision.Web.Exceptions;
using System;
using System.Threading.Tasks;

namespace Tallarel.Core.App.Service.Users
{
    public abstract class AuthenticationServiceBase : IAuthenticationService
    {
        protected readonly IAuthenticationRemoteModule _remote;
        private readonly IUserSession _userSession;

        protected AuthenticationServiceBase(
            IAuthenticationRemoteModule remote,
            IUserSession userSession)
        {
            _remote = remote;
            _userSession = userSession;
        }

        public string[] GetDomains()
        {
            return _remote.GetDomains();
        }

        public virtual Task<int?> GetSessionUserId(string sessionId)
        {
            return _userSession.GetSessionUserId(sessionId);
        }

        /// <summary>
        /// The remote result is handed to ThrowOrGetResult together with GetException as the mapper
        /// for a login error.
        /// </summary>
        public virtual string LoginUser(string emailOrUsername, string password, string domain, bool rememberMe)
        {
            return _remote.LoginUser(emailOrUsername, password, domain, rememberMe)
                .ThrowOrGetResult(GetException);
        }

        public void Logout(string sessionId)
        {
            _remote.Logout(sessionId);
        }

        /// <summary>
        /// IncorrectUserOrPassword maps to UnauthorizedException and the three access-policy errors
        /// map to ForbiddenException, each with the member name as message, for example
        /// "BlockingIp"; any other value gives ArgumentOutOfRangeException with parameter name
        /// "error".
        /// </summary>
        protected Exception GetException(LoginUserError error)
        {
            switch (error)
            {
                case LoginUserError.IncorrectUserOrPassword:
                    return new UnauthorizedException(error.ToString());
                case LoginUserError.BlockingIp:
                case LoginUserError.RemoteDesktopNotAllowed:
                case LoginUserError.CanNotLoginMultipleSessions:
                    return new ForbiddenException(error.ToString());
                default:
                    return new ArgumentOutOfRangeException("error");
            }
        }
    }
}
