/*
 * Offers one Admin-only GET endpoint, diagnostics/raw-activities/processing-status, which returns
 * the raw user activity processing status from the injected diagnostics service.
 */
using Tallarel.BusinessView.Diagnostics;
using Tallarel.nVision.Web.RestApi;
using System.Web.Http;

namespace Tallarel.BusinessView.RestApi.Controllers.Diagnostics
{
    [RoutePrefix("diagnostics/raw-activities")]
    public class RawActivitiesController : ApiController
    {
        private readonly IBussinessViewDiagnosticsService _businessViewDiagnosticsService;

        public RawActivitiesController(IBussinessViewDiagnosticsService businessViewDiagnosticsService)
        {
            _businessViewDiagnosticsService = businessViewDiagnosticsService;
        }

        [HttpGet]
        [Route("processing-status")]
        public IHttpActionResult GetStatistics()
        {
            this.RequireUserRole(Core.Domain.Model.Users.BusinessView.UserRoleSt.Admin);
            // The status is read synchronously on the request thread and returned without any
            // shaping.
            return Ok(_businessViewDiagnosticsService.GetRawUserActivityProcessingStatus());
        }
    }
}
