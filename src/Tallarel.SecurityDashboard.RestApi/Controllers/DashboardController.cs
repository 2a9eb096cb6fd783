/*
 * Exposes dashboard REST endpoints for creating, listing, reading, renaming, deleting and sharing
 * dashboards, and for adding or removing grid rows and columns. Each action checks the caller
 * first: the Admin role for writes and share settings, plain authentication for the list, and a
 * user or share-link session for reading one dashboard. Writes go through the dashboard service or
 * a repository and are then committed by a SaveChanges call on the unit of work. Injected
 * presenters turn domain dashboards into response models, one presenter per response shape.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.SecurityDashboard;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.Exceptions.RestModel;
using Tallarel.nVision.Web.NSwag.DefaultValue;
using Tallarel.nVision.Web.RestApi.Binders;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DomainModel;
using Tallarel.SecurityDashboard.DomainModel.Filters.Dashboards;
using Tallarel.SecurityDashboard.DomainModel.Ordering.Dashboards;
using Tallarel.SecurityDashboard.RestApi.Presentation.Presenters;
using Tallarel.SecurityDashboard.RestModelConverters;
using Tallarel.SecurityDashboard.RestModels;
using Tallarel.SecurityDashboard.RestModels.Dashboard;
using Tallarel.SecurityDashboard.RestModels.QueryParams;
using System.Net;
using Tallarel.SecurityDashboard.nVision.Proxy.Exceptions;
using Tallarel.Vision.Web.PropertyUpdater;
using NSwag.Annotations;

namespace Tallarel.SecurityDashboard.RestApi.Controllers
{
	[RoutePrefix("dashboards")]
	[SwaggerResponse(HttpStatusCode.Unauthorized, typeof(ServerError), Description = "Bearer token is not present or invalid")]
	[SwaggerResponse(HttpStatusCode.InternalServerError, typeof(ServerError), Description = "Unexpected server-side error")]
	public class DashboardController : ApiController
	{
		/// <summary>
		/// Turns a newly created dashboard into the id body of the 201 response.
		/// </summary>
		private readonly IPresenter<DomainModel.Dashboard.Dashboard, ResponseId<Guid>> _addResponsePresenter;
		private readonly IRestModelConverter<DashboardGridUpdate, DashboardUpdater> _dashboadUpdateConverter;
		/// <summary>
		/// Full model returned by GetDashboard.
		/// </summary>
		private readonly IPresenter<DomainModel.Dashboard.Dashboard, DashboardModel> _dashboardPresenter;
		private readonly IDashboardRepository _dashboardRepository;
		private readonly IDashboardService _dashboardService;
		/// <summary>
		/// Slimmer model used for each item of the paged list.
		/// </summary>
		private readonly IPresenter<DomainModel.Dashboard.Dashboard, DashboardSimpleModel> _dashboardSimplePresenter;
		private readonly IRestModelConverter<NewDashboard, DomainModel.Dashboard.Dashboard> _newDashboardConverter;

		/// <summary>
		/// Builds the share-settings response for both share endpoints, whether the share was only
		/// read or was just changed.
		/// </summary>
		private readonly IPresenter<DomainModel.Dashboard.Dashboard, DashboardSharedResponseModel> _responseShareDashboardPresenter;
		private readonly IShareDashboardRepository _shareDashboardRepository;
		private readonly ISharedDashboardAuthenticationService _sharedDashboardAuthenticationService;
		/// <summary>
		/// Shared by every write action, each of which calls SaveChanges on it after its service or
		/// repository call.
		/// </summary>
		private readonly IUnitOfWork _unitOfWork;

		public DashboardController(IDashboardRepository dashboardRepository, IDashboardService dashboardService, IShareDashboardRepository shareDashboardRepository, IUnitOfWork unitOfWork,
			IPresenter<DomainModel.Dashboard.Dashboard, DashboardSimpleModel> dashboardSimplePresenter, IPresenter<DomainModel.Dashboard.Dashboard, ResponseId<Guid>> addResponsePresenter,
			IRestModelConverter<NewDashboard, DomainModel.Dashboard.Dashboard> newDashboardConverter, IPresenter<DomainModel.Dashboard.Dashboard, DashboardSharedResponseModel> responseShareDashboardPresenter,
			ISharedDashboardAuthenticationService sharedDashboardAuthenticationService, IRestModelConverter<DashboardGridUpdate, DashboardUpdater> dashboadUpdateConverter, IPresenter<DomainModel.Dashboard.Dashboard, DashboardModel> dashboardPresenter)
		{
			_dashboardRepository = dashboardRepository;
			_shareDashboardRepository = shareDashboardRepository;
			_unitOfWork = unitOfWork;
			_dashboardSimplePresenter = dashboardSimplePresenter;
			_addResponsePresenter = addResponsePresenter;
			_newDashboardConverter = newDashboardConverter;
			_responseShareDashboardPresenter = responseShareDashboardPresenter;
			_sharedDashboardAuthenticationService = sharedDashboardAuthenticationService;
			_dashboardService = dashboardService;
			_dashboadUpdateConverter = dashboadUpdateConverter;
			_dashboardPresenter = dashboardPresenter;
		}

		#region Content management

		[HttpPost]
		[Route("{id}/columns")]
		[SwaggerResponse(HttpStatusCode.NoContent, null)]
		[SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required role: Admin")]
		public IHttpActionResult AddColumn([FromUri] Guid id)
		{
			// The role check runs before the service call, so a non-admin request changes nothing.
			this.RequireUserRole(UserRoleSd.Admin);

			_dashboardService.AddColumn(id);

			// This is the only save in the action, so it is the point where the new column is
			// committed.
			_unitOfWork.SaveChanges();

			return StatusCode(HttpStatusCode.NoContent);
		}

		[HttpPost]
		[Route("")]
		[SwaggerResponse(HttpStatusCode.Created, typeof(ResponseId<Guid>), Description = "New dashboard id")]
		[SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required role: Admin")]
		public IHttpActionResult AddNewDashboard([FromBody] NewDashboard newDashboard)
		{
			this.RequireUserRole(UserRoleSd.Admin);

			// The converter maps the request body to a domain dashboard, and this same object is
			// saved and then presented.
			var dashboard = _newDashboardConverter.Convert(newDashboard);

			_dashboardService.Add(dashboard);

			_unitOfWork.SaveChanges();

			// Presenting comes after SaveChanges, so a failing save throws before any 201 is sent.
			var response = _addResponsePresenter.Present(dashboard);

			return Content(HttpStatusCode.Created, response);
		}

		[HttpPost]
		[Route("{id}/rows")]
		[SwaggerResponse(HttpStatusCode.NoContent, null)]
		[SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required role: Admin")]
		public IHttpActionResult AddRow([FromUri] Guid id)
		{
			this.RequireUserRole(UserRoleSd.Admin);

			_dashboardService.AddRow(id);

			_unitOfWork.SaveChanges();

			return StatusCode(HttpStatusCode.NoContent);
		}

		[HttpDelete]
		[Route("{id}")]
		[SwaggerResponse(HttpStatusCode.NoContent, null)]
		[SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required role: Admin")]
		public IHttpActionResult DeleteDashboard([FromUri] Guid id)
		{
			this.RequireUserRole(UserRoleSd.Admin);

			// Deletes through the repository directly rather than through the dashboard service.
			_dashboardRepository.Delete(id);
			_unitOfWork.SaveChanges();

			return StatusCode(HttpStatusCode.NoContent);
		}

		[HttpGet]
		[Route("")]
		[SwaggerDefaultValue("offset", "0")]
		[SwaggerDefaultValue("limit", "10")]
		[SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<DashboardSimpleModel>), Description = "PaginationResult[DashboardSimpleModel]")]
		public IHttpActionResult GetAllDashboards([FromUri] DashboardSpecyficationQueryParams dashboardSpecification)
		{
			this.RequireAuthentication();
			// Starts from every dashboard the service returns; the filtering, ordering and paging
			// below are LINQ steps on this queryable.
			var dashboards = _dashboardService.GetAll().AsQueryable();

			// Missing query parameters fall back to default collection parameters, whose Offset
			// and Limit are then used for paging.
			var queryParams = dashboardSpecification?.Convert() ?? new GetCollectionQueryParams<DashboardSpecification>();
			var filter = queryParams.Filter ?? new DashboardSpecification();

			if (queryParams.Filter is not null)
			{
				// Filters are applied only when a name search was sent; other filter content on
				// its own leaves the list unfiltered.
				if (queryParams.Filter.Search?.Fields?.Name is not null)
				{
					// Aggregate chains each filter as another Where, so a dashboard must pass all
					// of them; two filters f1 and f2 give dashboards.Where(f1).Where(f2).
					dashboards =
						filter.AsEnumerableFilters()
							.Aggregate(dashboards, (current, filter) => current.Where(filter.Filter));
				}
			}

			// Ordering comes after filtering and before paging, so offset and limit index into the
			// sorted list.
			dashboards = new DashboardNameOrder(true).Order(dashboards);

			// Pages the domain dashboards first, then maps each item on that page with the simple
			// presenter.
			return Ok(new PaginationResult<DomainModel.Dashboard.Dashboard>(dashboards, queryParams.Offset, queryParams.Limit).Cast(_dashboardSimplePresenter.Present));
		}

		[HttpGet]
		[Route("{id}")]
		[SwaggerResponse(HttpStatusCode.OK, typeof(DashboardModel), Description = "DashboardModel")]
		public IHttpActionResult GetDashboard([FromUri] Guid id)
		{
			// A shared-dashboard token is accepted here as well as a signed-in user, so this is
			// the only dashboard endpoint open to share links; a share link's session opens only
			// its own dashboard.
			var authentication = this.RequireSharedDashboardOrUserAuthentication();

			// Loaded before the session check below, which compares only the requested id and not
			// the loaded dashboard.
			DomainModel.Dashboard.Dashboard dashboard = _dashboardService.Get(id);
			// A signed-in user passes for any id. Otherwise the identity is cast to a share-link
			// identity, which passes only when its session's dashboard id equals the requested id;
			// a session with no dashboard fails.
			Require.IsTrue<UnauthorizedException>(authentication.UserIdentity != null ||
				((SharedDashboardIdentity)authentication.SharedDashboardIdentity).Session.Dashboard?.Id == id,
				() => new UnauthorizedException());

			// A locked dashboard is refused to users and share links alike, and only after access
			// has been granted.
			Require.IsFalse<DashboardLockedException>(dashboard.Locked, () => new DashboardLockedException());
			return Ok(_dashboardPresenter.Present(dashboard));
		}

		[HttpGet]
		[Route("{id}/share")]
		[SwaggerResponse(HttpStatusCode.OK, typeof(DashboardSharedResponseModel), Description = "DashboardSharedResponseModel")]
		[SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required role: Admin")]
		public IHttpActionResult GetSharedDashboardInformation([FromUri] Guid id)
		{
			this.RequireUserRole(UserRoleSd.Admin);

			// Reads through the repository rather than through the service used by GetDashboard,
			// and does not check the lock.
			var dashboard = _dashboardRepository.Get(id);

			var responseModel = _responseShareDashboardPresenter.Present(dashboard);

			return Ok(responseModel);
		}

		[HttpDelete]
		[Route("{id}/columns/{index}")]
		[SwaggerResponse(HttpStatusCode.NoContent, null)]
		[SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required role: Admin")]
		public IHttpActionResult RemoveColumn([FromUri] Guid id, int index)
		{
			this.RequireUserRole(UserRoleSd.Admin);

			// The index comes from the route and is passed to the service unchanged.
			_dashboardService.DeleteColumn(id, index);

			_unitOfWork.SaveChanges();

			return StatusCode(HttpStatusCode.NoContent);
		}

		[HttpDelete]
		[Route("{id}/rows/{index}")]
		[SwaggerResponse(HttpStatusCode.NoContent, null)]
		[SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required role: Admin")]
		public IHttpActionResult RemoveRow([FromUri] Guid id, int index)
		{
			this.RequireUserRole(UserRoleSd.Admin);

			_dashboardService.DeleteRow(id, index);

			_unitOfWork.SaveChanges();

			return StatusCode(HttpStatusCode.NoContent);
		}

		[HttpPatch]
		[Route("{id}/share")]
		[SwaggerResponse(HttpStatusCode.OK, typeof(DashboardSharedResponseModel), Description = "DashboardSharedResponseModel")]
		[SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required role: Admin")]
		public IHttpActionResult ShareDashboard([FromUri] [Required] Guid id, [FromBodyAndUri] DashboardSharedModel dashboardShareModel)
		{
			this.RequireUserRole(UserRoleSd.Admin);
			// The route id overwrites any Id bound from the body, so the URL decides which
			// dashboard is shared.
			dashboardShareModel.Id = id;
			var dashboard = _dashboardRepository.Get(dashboardShareModel.Id);

			// Activate and Token from the request are handed to the repository as sent, together
			// with the loaded dashboard.
			_shareDashboardRepository.ShareDashboard(dashboard, dashboardShareModel.Activate, dashboardShareModel.Token);
			_unitOfWork.SaveChanges();

			// Presents the same dashboard instance after the save, so the response is built from
			// the state the repository left on it.
			var responseModel = _responseShareDashboardPresenter.Present(dashboard);
			return Ok(responseModel);
		}

		[HttpPatch]
		[Route("{id}")]
		[SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required role: Admin")]
		[SwaggerResponse(HttpStatusCode.OK, null)]
		public IHttpActionResult UpdateDashboard([FromUri] Guid id, [FromBody] DashboardUpdate dashboardUpdate)
		{
			this.RequireUserRole(UserRoleSd.Admin);
			// Only the name from the body is copied, into an updater keyed by the route id.
			var updater = new DashboardUpdater(id)
			{
				Name = dashboardUpdate.Name
			};
			_dashboardService.UpdateDashboard(updater);
			_unitOfWork.SaveChanges();
			// Returns 200 with no body.
			return Ok();
		}

		#endregion
	}
}
