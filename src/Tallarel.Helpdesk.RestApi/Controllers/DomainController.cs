/*
 * Returns the list of domains from the authentication service under the "domains" route prefix,
 * with the service injected through the constructor.
 */
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.HelpDesk.Domain.Model.Auth.Rest;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.Exceptions;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("domains")]
    public class DomainController : ApiController
    {
        private readonly IAuthenticationService _authenticationService;

        public DomainController(IAuthenticationService authenticationService)
        {
            _authenticationService = authenticationService;
        }

        /// <summary>
        /// Returns all available domains
        /// </summary>
        [HttpGet]
        [Route("")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(string[]))]
        public IHttpActionResult GetAll()
        {
            // Unlike the device actions, this action carries no TallarelAuthorize attribute, so
            // the shown code performs no role check before it returns GetDomains' result as a 200
            // response.
            return Ok(_authenticationService.GetDomains());
        }
    }
}
