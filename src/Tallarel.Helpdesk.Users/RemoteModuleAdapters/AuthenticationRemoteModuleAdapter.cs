/*
 * Passes authentication calls through to the remote authentication module and turns a failed login
 * into an exception. GetDomains, Logout, ValidateSession and GetCurrentUser return the remote
 * answers unchanged. LoginUser unwraps the session id with ThrowOrGetResult.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Exceptions;

namespace Tallarel.Helpdesk.Users.RemoteModuleAdapters
{
    public class AuthenticationRemoteModuleAdapter : IAuthenticationModule
    {
        private readonly IAuthenticationRemoteModule _remote;

        public AuthenticationRemoteModuleAdapter(IAuthenticationRemoteModule remote)
        {
            _remote = remote;
        }

        public string[] GetDomains()
        {
            return _remote.GetDomains();
        }

        public void Logout(string sessionId)
        {
            _remote.Logout(sessionId);
        }

        public bool ValidateSession(string sessionId)
        {
            return _remote.ValidateSession(sessionId);
        }

        public User GetCurrentUser(string sessionId)
        {
            return _remote.GetCurrentUser(sessionId);
        }

        public string LoginUser(string emailOrUsername, string password, string domain, bool rememberMe)
        {
            // If the remote module returns an error, GetException maps it and the resulting
            // exception is thrown; otherwise the session id is the result.
            var sessionId = _remote
                .LoginUser(emailOrUsername, password, domain, rememberMe)
                .ThrowOrGetResult(GetException);

            return sessionId;
        }

        /// <summary>
        /// Invalid credentials map to UnauthorizedException, and an inactive or disabled user maps
        /// to ForbiddenException. Any other value maps to ArgumentOutOfRangeException. The
        /// exception is returned, not thrown.
        /// </summary>
        private Exception GetException(LoginUserError error)
        {
            switch (error) {
                case LoginUserError.InvalidCredentials:
                    return new UnauthorizedException(error.ToString());
                case LoginUserError.UserNotActive:
                case LoginUserError.UserDisabled:
                    return new ForbiddenException(error.ToString());
                default:
                    return new ArgumentOutOfRangeException("error");
            }
        }
    }
}
