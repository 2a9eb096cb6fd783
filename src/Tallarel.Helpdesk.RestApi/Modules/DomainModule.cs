/*
 * Returns the domain list from the authentication module as JSON; the route makes no
 * authentication or role call itself.
 */
using Tallarel.Helpdesk.Users;
using Nancy;

namespace Tallarel.Helpdesk.RestApi.Modules
{
    public class DomainModule : NancyModule
    {
        public DomainModule(IAuthenticationRemoteModule authenticationRemoteModule) : base("domains")
        {
            Get["/"] = _ => Response.AsJson(authenticationRemoteModule.GetDomains());
        }
    }
}
