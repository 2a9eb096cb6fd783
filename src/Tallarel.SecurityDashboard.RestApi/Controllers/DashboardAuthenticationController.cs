/*
 * Exposes two shared-dashboard endpoints under the dashboards prefix: a POST that authenticates a
 * share link and a DELETE that ends a shared session. Both go through the shared-dashboard
 * authentication service and then call the unit of work's SaveChanges, so the service's changes
 * are persisted before the response is written. The POST turns the domain DashboardAuthentication
 * into a REST model through the injected presenter. When the request has no token, the caller's
 * current shared-dashboard identity supplies the session id instead.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.Domain;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.RestApi.Presentation.Presenters;
using Tallarel.SecurityDashboard.RestModels.Dashboard;
using Tallarel.nVision.Web.Exceptions.RestModel;
using Tallarel.Core.Domain;
using NSwag.Annotations;
using System.Net;
using System.Web.Http;
using DashboardIdModel = Tallarel.SecurityDashboard.RestModels.Dashboard.DashboardIdModel;

namespace Tallarel.SecurityDashboard.RestApi.Controllers
{
    [RoutePrefix("dashboards")]
    [SwaggerResponse(HttpStatusCode.InternalServerError, typeof(Core.Domain.Model.Rest.ServerError), Description = "Unexpected server-side error")]
    public class DashboardAuthenticationController : ApiController
    {
        private readonly IPresenter<DashboardAuthentication, RestModels.Dashboard.DashboardIdModel> _dashboardAuthenticationPresenter;
        private readonly ISharedDashboardAuthenticationService _sharedDashboardAuthenticationService;
        private readonly IOriginContext _originContext;
        private readonly IUnitOfWork _unitOfWork;

        public DashboardAuthenticationController(ISharedDashboardAuthenticationService sharedDashboardAuthenticationService,
            IOriginContext originContext,
            IPresenter<DashboardAuthentication, RestModels.Dashboard.DashboardIdModel> dashboardAuthenticationPresenter,
            IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
            _originContext = originContext;
            _sharedDashboardAuthenticationService = sharedDashboardAuthenticationService;
            _dashboardAuthenticationPresenter = dashboardAuthenticationPresenter;
        }


        [HttpPost]
        [Route("{link}/authenticate")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestModels.Dashboard.DashboardIdModel), Description = "DashboardIdModel")]
        public IHttpActionResult SharedDashboardAuthenticate([FromUri] string link, [FromBody] SharedDashboardAuthenticateModel model)
        {
            // sessionId stays null whenever a token is sent, so the service gets either a token or
            // the current session id; a body of {Token: ""} counts as no token and falls back to
            // the session.
            string sessionId = null;
            if (string.IsNullOrEmpty(model?.Token))
            {
                var identity = this.RequireSharedDashboardAuthentication();
                sessionId = identity.SessionId;
            }
            // model may be null when no body is posted; model?.Token then passes null instead of
            // throwing.
            var domainModel = _sharedDashboardAuthenticationService.Authenticate(link, model?.Token, sessionId);
            // SaveChanges runs only after Authenticate returns, so it is skipped if Authenticate
            // throws.
            _unitOfWork.SaveChanges();

            var restModel = _dashboardAuthenticationPresenter.Present(domainModel);
            return Ok(restModel);
        }

        [HttpDelete]
        [Route("{id}/authenticate")]
        [SwaggerResponse(HttpStatusCode.Unauthorized, null, Description = "Required dashboard password authentication")]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required dashboard password authentication")]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult SharedDashboardLogOut()
        {
            // The session to end comes from the caller's shared-dashboard identity.
            var identity = this.RequireSharedDashboardAuthentication();
            _sharedDashboardAuthenticationService.LogOut(identity.SessionId);
            _unitOfWork.SaveChanges();
            // Success answers 204 with no body.
            return StatusCode(HttpStatusCode.NoContent);
        }
    }
}
