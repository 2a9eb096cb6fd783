/*
 * Admin-only endpoint returning the statistics of the injected ISignalRConnectionsLogger
 * unchanged, after the role check has run.
 */
using System.Web.Http;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestApi.Controllers;
using Tallarel.nVision.Web.SignalR;

namespace Tallarel.Helpdesk.RestApi.Controllers.Diagnostics
{
	[RoutePrefix("diagnostics/signalr")]
	public class SignalRController : ApiController
	{
		private readonly ISignalRConnectionsLogger _signalRConnectionsLogger;

		public SignalRController(ISignalRConnectionsLogger signalRConnectionsLogger)
		{
			this._signalRConnectionsLogger = signalRConnectionsLogger;
		}

		[HttpGet]
		[Route("connections-stats")]
		public IHttpActionResult GetStatistics()
		{
			this.RequireUserRole(UserRoleHd.Admin);
			// The logger's Statistics result is returned as is, with no filtering or ordering
			// here.
			return Ok(_signalRConnectionsLogger.Statistics());
		}
	}
}
