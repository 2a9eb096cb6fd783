/*
 * Lets a client obtain an authentication token by posting credentials and revoke it later by
 * deleting it. Login hands the credentials and domain to the authentication service, and a null or
 * empty token becomes 401. Otherwise the token comes back with 201. Logout needs an authenticated
 * caller and takes the token as the resource id.
 */
using System.Net;
using System.Web.Http;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.Core.Domain.Model.Rest;

namespace Tallarel.BusinessView.RestApi.Controllers
{
    [RoutePrefix("authentications")]
    public class AuthenticationController : ApiController
    {
        private readonly IAuthenticationService _authenticationService;

        public AuthenticationController(IAuthenticationService authenticationService)
        {
            _authenticationService = authenticationService;
        }

        [HttpPost]
        [Route("")]
        public IHttpActionResult Authenticate([FromBody] NewAuthentication model)
        {
            // The session is not remembered beyond the token's own lifetime.
            var token = _authenticationService.LoginUser(model.Login, model.Password, model.Domain, 
                rememberMe: false);

            // A null or empty token counts as a failed login, so the caller gets 401 and no body.
            if (string.IsNullOrEmpty(token))
                return StatusCode(HttpStatusCode.Unauthorized);

            return Content(HttpStatusCode.Created, new { token });
        }

        [HttpDelete]
        [Route("{id}")]
        public IHttpActionResult LogOut([FromUri] string id)
        {
            var identity = this.RequireAuthentication();

            // A caller can only end its own session: an id that differs from the caller's current
            // token gives 400, and nothing is revoked.
            if (id != identity.AuthenticationToken)
                return StatusCode(HttpStatusCode.BadRequest);

            _authenticationService.Logout(identity.AuthenticationToken);
            return StatusCode(HttpStatusCode.NoContent);
        }
    }
}
