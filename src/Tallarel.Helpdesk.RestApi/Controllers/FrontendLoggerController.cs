/*
 * Accepts log entries posted by the frontend and passes each entry's JsonLog string to the logging
 * application service. It replies 201 Created with no body.
 */
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Helpdesk.Application;
using Tallarel.Helpdesk.RestApi.Attributes;
using NSwag.Annotations;
using System.Net;
using System.Web.Http;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("frontend-logger")]
    [ConnectProMode]
    public class FrontendLoggerController : ApiController
    {
        private readonly FrontendLoggingApplicationService _loggingApplicationService;

        public FrontendLoggerController(
            FrontendLoggingApplicationService loggingApplicationService)
        {
            _loggingApplicationService = loggingApplicationService;
        }

        [HttpPost]
        [Route("")]
        [SwaggerResponse(HttpStatusCode.Created, null)]
        public IHttpActionResult AddNewLog([FromBody] NewFrontendLog model)
        {
            // The string is forwarded as received; nothing here parses or checks it.
            _loggingApplicationService.Log(model.JsonLog);
            return StatusCode(HttpStatusCode.Created);
        }
    }
}
