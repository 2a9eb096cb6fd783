/*
 * Receives log entries posted to the frontend-logger route and passes each entry's JSON text to
 * the logging application service, answering with 201 Created.
 */
using System.Net;
using System.Web.Http;
using Tallarel.BusinessView.Application;
using Tallarel.Core.Domain.Model.Rest;
using NSwag.Annotations;

namespace Tallarel.BusinessView.RestApi.Controllers
{
    [RoutePrefix("frontend-logger")]
    [SwaggerResponse(HttpStatusCode.InternalServerError, typeof(ServerError), Description = "Unexpected server-side error")]
    public class FrontendLoggerController : ApiController
    {
        private readonly FrontendLoggingApplicationService _loggingApplicationService;

        public FrontendLoggerController(FrontendLoggingApplicationService loggingApplicationService)
        {
            _loggingApplicationService = loggingApplicationService;
        }

        [HttpPost]
        [Route("")]
        [SwaggerResponse(HttpStatusCode.Created, null)]
        public IHttpActionResult AddNewLog([FromBody] NewFrontendLog model)
        {
            // No authentication is required, so logs can be sent before sign-in; the JSON text is
            // passed on as received.
            _loggingApplicationService.Log(model.JsonLog);
            // This is reached only when Log returns without throwing, and the response is 201 with
            // no body and no Location header, as the Swagger entry declares.
            return StatusCode(HttpStatusCode.Created);
        }
    }
}
