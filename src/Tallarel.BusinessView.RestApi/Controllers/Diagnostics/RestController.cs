/*
 * Serves Admin-only per-request statistics from the injected REST logger, limited to the
 * BusinessView web service and sorted so the highest average durations come first.
 */
using Tallarel.nVision.Web.Diagnostics;
using Tallarel.nVision.Web.RestApi;
using System.Linq;
using System.Web.Http;
using Tallarel.Core.Domain.Model.Users.BusinessView;
using Tallarel.Core.Domain.Model.Utils.Settings;

namespace Tallarel.BusinessView.RestApi.Controllers.Diagnostics
{
    [RoutePrefix("diagnostics/rest")]
    public class RestController : ApiController
    {
        private readonly IRestLogger _restLogger;

        public RestController(IRestLogger restLogger)
        {
            _restLogger = restLogger;
        }

        [HttpGet]
        [Route("request-stats")]
        public IHttpActionResult GetStatistics()
        {
            this.RequireUserRole(UserRoleSt.Admin);
            // OrderByDescending is deferred, so the sort runs when the response is serialized.
            // Because it is stable, entries with equal AverageDuration keep the logger's order.
            return Ok(_restLogger.Statistics(NVisionWebServices.BusinessView).OrderByDescending(r => r.AverageDuration));
        }
    }
}
