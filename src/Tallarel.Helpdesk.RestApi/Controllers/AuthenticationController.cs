/*
 * Issues and revokes authentication tokens through IAuthenticationService. POST exchanges login,
 * password and domain for a token and returns it as the Id of a 201 body, or 401 when no token
 * comes back. DELETE ends the session of the current caller, and only when the id in the route is
 * that caller's own token.
 */
using System.Net;
using System.Web.Http;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.nVision.Web.RestApi.Binders;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("authentications")]
    [ConnectProMode]
    public class AuthenticationController : ApiController
    {
        private readonly IAuthenticationService _authenticationService;

        public AuthenticationController(IAuthenticationService authenticationService)
        {
           _authenticationService = authenticationService;
        }

        [SwaggerResponse(HttpStatusCode.Created, typeof(GetItem<string>))]
        [Route("")]
        [HttpPost]
        public IHttpActionResult Authenticate([FromBody] NewAuthentication model)
        {
            // A missing body is replaced by an empty model so its properties can be read;
            // LoginUser then receives that model's default values.
            model = model ?? new NewAuthentication();

            var token = _authenticationService.LoginUser(model.Login, model.Password, model.Domain, false);
            // A null or empty token means the credentials were not accepted.
            if (string.IsNullOrEmpty(token))
            {
                return StatusCode(HttpStatusCode.Unauthorized);
            }

            var itemDto = new GetItem<string> { Id = token };
            return Content(HttpStatusCode.Created, itemDto);
        }

        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        [SwaggerResponse(HttpStatusCode.BadRequest, null)]    // id did not match token
        [Route("{id}")]
        [HttpDelete]
        public IHttpActionResult Logout(string id)
        {
            // The route carries no authorize attribute, so the caller's identity is obtained here.
            var userIdentity = this.RequireAuthentication();
            // A caller can only end the session whose token it is currently using; any other id
            // gets 400.
            if (id != userIdentity.AuthenticationToken)
            {
                return BadRequest();
            }

            // The token taken from the identity is passed to Logout, which here matches the route
            // id after the check above.
            _authenticationService.Logout(userIdentity.AuthenticationToken);
            return StatusCode(HttpStatusCode.NoContent);
        }
    }
}
