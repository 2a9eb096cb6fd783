/*
 * Takes a problem report from an Administrator or Agent and hands it, with the calling user, to
 * the report-problem application service. It then commits through the unit of work and answers 200
 * with no body.
 */
using System.Net;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestModels;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("report-problem")]
    public class ReportProblemController : ApiController
    {
        private readonly IReportProblemApplicationService _reportProblemApplicationService;

        private readonly IUnitOfWork _unitOfWork;

        public ReportProblemController(IReportProblemApplicationService reportProblemApplicationService, IUnitOfWork unitOfWork)
        {
            _reportProblemApplicationService = reportProblemApplicationService;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Roles are checked twice: by the attribute, and again in the body by RequireUserRole,
        /// which also yields the caller's identity.
        /// </summary>
        [HttpPost]
        [Route("")]
        [TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
        [SwaggerResponse(HttpStatusCode.OK, null)]
        public IHttpActionResult SendUserFeedBack([FromBody] ReportProblemModel model)
        {
            // The returned identity supplies the User passed along as the sender of the report.
            var identity = this.RequireUserRole(UserRoleHd.Admin, UserRoleHd.Agent);

            // The model's fields are passed by position in the order description, version,
            // subject, then view URL.
            _reportProblemApplicationService.SendFeedback(identity.User, model.Description, model.Version, model.Subject, model.ViewUrl);

            // SaveChanges runs after SendFeedback, so anything the service stages is committed
            // together.
            _unitOfWork.SaveChanges();

            // A plain 200 with no body is returned, since no new resource id is reported back.
            return StatusCode(HttpStatusCode.OK);
        }
    }
}
