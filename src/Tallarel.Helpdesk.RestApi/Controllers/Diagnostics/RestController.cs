/*
 * Admin-only endpoint returning request statistics that IRestLogger recorded for the Helpdesk web
 * service, sorted by AverageDuration, largest first.
 */
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestApi.Controllers;
using Tallarel.nVision.Web.Diagnostics;
using System.Web.Http;

namespace Tallarel.Helpdesk.RestApi.Controllers.Diagnostics
{
	[RoutePrefix("diagnostics/rest")]
	public class RestController : ApiController
	{
		private readonly IRestLogger _restLogger;

		public RestController(IRestLogger restLogger)
		{
			this._restLogger = restLogger;
		}

		[HttpGet]
		[Route("request-stats")]
		public IHttpActionResult GetStatistics()
		{
			this.RequireUserRole(UserRoleHd.Admin);
			// Only Helpdesk entries are requested. Sorting by descending average duration puts the
			// slowest entries at the top.
			return Ok(_restLogger.Statistics(Core.Domain.Model.Utils.Settings.NVisionWebServices.Helpdesk)
				.OrderByDescending(r => r.AverageDuration));
		}
	}
}
