/*
 * Issues and revokes authentication tokens at /authentications. POST binds login, password, domain
 * and remember flag and asks the service to log in. It returns the token with 201, or 401 when no
 * token comes back. DELETE lets an authenticated caller revoke only their own token.
 */
using Tallarel.Helpdesk.Application;
using Tallarel.Helpdesk.RestModels.New;
using Nancy;
using Nancy.ModelBinding;

namespace Tallarel.Helpdesk.RestApi.Modules
{
    public class AuthenticationModule : NancyModule
    {
        public AuthenticationModule(IAuthenticationApplicationService authenticationApplicationService) : base("/authentications")
        {
            Post["/"] = _ =>
            {
                var parameters = this.Bind<NewAuthentication>();
                var authenticationToken = authenticationApplicationService.Login(parameters.Login, parameters.Password, parameters.Domain, parameters.Remember);
                // A null or empty token counts as a failed login.
                if (string.IsNullOrEmpty(authenticationToken)) return HttpStatusCode.Unauthorized;

                return Response.AsJson(new v<string>(authenticationToken)).WithStatusCode(HttpStatusCode.Created);
            };

            Delete["/{id}"] = a =>
            {
                var user = this.RequireAuthentication();

                // The id in the route must equal the caller's own token. Otherwise the response is
                // 400 and no logout happens, so this route cannot revoke another user's token.
                if (a.id != user.AuthenticationToken) return HttpStatusCode.BadRequest;

                authenticationApplicationService.Logout(user.AuthenticationToken);

                return HttpStatusCode.NoContent;
            };
        }
    }
}
