/*
 * Decides whether a SignalR hub connection may proceed. It takes a session token from a cookie or
 * the "authenticationToken" query value, then resolves the session's user through a scoped Windsor
 * container. It writes that user's id, role and SmartTime access onto the request. The cookie name
 * comes from the same active-modules configuration that decides which modules count as on. A
 * missing token, an unknown session or an NVisionNotConnected error refuses the connection.
 */
using System;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.Helpdesk.SignalR;
using Tallarel.BusinessView.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.AspNet.SignalR;
using Tallarel.Helpdesk.SignalR.Extensions;
using Castle.Windsor;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Castle.MicroKernel.Lifestyle;
using Microsoft.Owin;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApiHost.Middleware;

namespace Tallarel.nVision.Web.HttpHost
{
    public class SignalRAuthorizationAttribute : AuthorizeAttribute
    {
        /// <summary>
        /// Every component lookup in this attribute goes through this container.
        /// </summary>
        private readonly IWindsorContainer _container;

        public SignalRAuthorizationAttribute(IWindsorContainer container)
        {
            _container = container;
        }

        public override bool AuthorizeHubConnection(HubDescriptor hubDescriptor, IRequest request)
        {
            // The cookie is tried first. An empty cookie value counts as absent, so the query
            // string is then used.
            var authToken = GetTokenFromCookie(request, _container) ?? request.QueryString["authenticationToken"];
            if (String.IsNullOrEmpty(authToken))
            {
                return false;
            }

            // Components resolved inside this scope are released when the using block ends.
            using (_container.BeginScope())
            {
                var activeModulesConfig = _container.Resolve<IActiveModulesConfig>();

                // The Helpdesk user repository is used only when it is registered. Null here
                // selects the BusinessView repository below.
                var loginRepository = _container.Kernel.HasComponent(typeof(ILocalUserRepository)) ? _container.Resolve<ILocalUserRepository>() : null;
                var userSession = _container.Resolve<IUserSession>();
                // The "== true" comparison turns a null NVisionActiveModules into false.
                var showSmartTimeTab =
                        activeModulesConfig.NVisionActiveModules?.IsModuleActiveInApp(NVisionActiveModules.BusinessView) == true;
                var showHelpdesk = activeModulesConfig.NVisionActiveModules?.IsModuleActiveInApp(NVisionActiveModules.Helpdesk) == true;
                var connectProMode = activeModulesConfig.ConnectProMode;

                try
                {
                    // A token with no session gives null, and the connection is refused.
                    int? userId = userSession.GetSessionUserId(authToken).Result;
                    if (userId == null)
                    {
                        return false;
                    }

                    var userEntity = loginRepository?.Get(userId.Value);
                    // With the Helpdesk off the container is BusinessView's, whose users carry the same flags.
                    var businessViewUser = loginRepository == null ? _container.Resolve<Tallarel.BusinessView.Domain.Interface.Users.ILocalUserRepository>().Get(userId.Value) : null;
                    // Access needs both the user flag and an active BusinessView module. For
                    // example, a flagged user with the module off gets false.
                    bool accessToSmartTime = (userEntity?.HasAccessToSmartTime ?? businessViewUser.HasAccessToSmartTime) && showSmartTimeTab;
                    request.SetAccessToSmartTime(accessToSmartTime);
                    request.SetUserId(userId.Value);
                    request.SetUserRole(userEntity?.UserRoleHd ?? businessViewUser.UserRoleHd);

                    // The request values above are already set even when this returns false
                    // because no module is active and connect-pro mode is off.
                    return showSmartTimeTab || showHelpdesk || connectProMode;
                }
                catch (NVisionNotConnected)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns null rather than an empty string so the caller's ?? falls through to the query
        /// string.
        /// </summary>
        private string GetTokenFromCookie(IRequest request, IWindsorContainer container)
        {
            var activeModulesConfig = container.Resolve<IActiveModulesConfig>();
            var tokenCookieName = AuthenticationMiddleware.GetSessionTokenCookieName(activeModulesConfig);

            if (!request.Cookies.TryGetValue(tokenCookieName, out Cookie cookieSession) ||
                string.IsNullOrEmpty(cookieSession.Value))
            {
                return null;
            }
            return cookieSession.Value;
        }
    }
}
