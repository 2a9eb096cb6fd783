/*
 * Passes login and logout requests straight through to the injected string-typed authentication
 * module and adds no checks of its own.
 */
using Tallarel.Helpdesk.Users;

namespace Tallarel.Helpdesk.Application
{
    public class AuthenticationApplicationService : IAuthenticationApplicationService
    {
        private readonly IAuthenticationModule<string> _authenticationRemoteModule;

        public AuthenticationApplicationService(IAuthenticationModule<string> authenticationRemoteModule)
        {
            _authenticationRemoteModule = authenticationRemoteModule;
        }

        /// <summary>
        /// Returns whatever string the module's LoginUser produces for these credentials, domain
        /// and remember-me flag.
        /// </summary>
        public string Login(string login, string password, string domain, bool rememberMe)
        {
            return _authenticationRemoteModule.LoginUser(login, password, domain, rememberMe);
        }

        public void Logout(string sessionId)
        {
            _authenticationRemoteModule.Logout(sessionId);
        }
    }
}
