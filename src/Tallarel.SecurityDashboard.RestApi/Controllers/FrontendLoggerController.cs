/*
 * Accepts log entries sent by the frontend, passes their JSON text to the logging application
 * service and answers 201 with no body.
 */
using System.Web.Http;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.SecurityDashboard.Application;

namespace Tallarel.SecurityDashboard.RestApi.Controllers
{
	/// <summary>
	///     Used for logging frontend issues to backend service
	/// </summary>
	[RoutePrefix("frontend-logger")]
	public class FrontendLoggerController : ApiController
	{
		private readonly FrontendLoggingApplicationService _loggingApplicationService;

		public FrontendLoggerController(FrontendLoggingApplicationService loggingApplicationService) =>
			_loggingApplicationService = loggingApplicationService;

		[HttpPost]
		[Route("")]
		public IHttpActionResult AddNewLog([FromBody] NewFrontendLog model)
		{
			// Only the JsonLog text of the body reaches the service.
			_loggingApplicationService.Log(model.JsonLog);

			return StatusCode(System.Net.HttpStatusCode.Created);
		}
	}
}
