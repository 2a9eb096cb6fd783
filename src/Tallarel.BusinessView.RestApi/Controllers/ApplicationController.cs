/*
 * Exposes the HTTP endpoints under the "applications" route for listing, reading, reporting on and
 * updating unified applications and websites. Each action normalises missing query objects to
 * default instances, passes the filter and ordering to a domain service, and maps domain results
 * to REST models through injected presenters. Read actions wrap service results in
 * PaginationResult with the caller's offset and limit, and some convert items with Cast. Write
 * actions stage changes through the application, website and activity-exception services, then
 * commit them with one IUnitOfWork.SaveChanges call per request.
 */
using System;
using System.Net;
using System.Web.Http;
using Tallarel.BusinessView.ActivityExceptions;
using Tallarel.BusinessView.Applications;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.DTO.Applications;
using Tallarel.BusinessView.DomainModel.Filters;
using Tallarel.BusinessView.DomainModel.Filters.UserUnifiedApplicationUsage;
using Tallarel.BusinessView.UnifiedApplications;
using Tallarel.BusinessView.RestModels.Application;
using Tallarel.BusinessView.RestModels.User;
using Tallarel.BusinessView.RestModels.Website;
using Tallarel.BusinessView.UnifiedApplications.Filters;
using Tallarel.BusinessView.UnifiedApplications.Ordering;
using Tallarel.BusinessView.Websites;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.BusinessView;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.Exceptions.RestModel;
using Tallarel.nVision.Web.NSwag.DefaultValue;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.nVision.Web.RestApi.Binders;
using NSwag.Annotations;

namespace Tallarel.BusinessView.RestApi.Controllers
{
	[RoutePrefix("applications")]
	[SwaggerResponse(HttpStatusCode.Unauthorized, typeof(ServerError), Description = "Bearer token is not present or invalid")]
	[SwaggerResponse(HttpStatusCode.InternalServerError, typeof(ServerError), Description = "Unexpected server-side error")]
	public class ApplicationController : ApiController
	{
		/// <summary>
		/// Collaborators are assigned once in the constructor and are readonly afterwards; several
		/// are presenters that only map domain objects to REST models for the responses.
		/// </summary>
		private readonly IActivityExceptionsService _activityExceptionsService;
		private readonly IApplicationGridViewModelService _applicationGridViewModelService;
		private readonly IPresenter<UnifiedApplicationActivitySummary, ApplicationGridViewModel> _applicationModelPresenter;
		private readonly IPresenter<DomainModel.Applications.Application, ApplicationModel> _applicationPresenter;
		private readonly IApplicationService _applicationService;
		private readonly IUnifiedApplicationStatisticsService _applicationStatisticsService;
		private readonly IPresenter<DomainModel.DTO.Applications.ApplicationStatisticsModel, RestModels.Application.ApplicationStatisticsModel> _getStatsPresenter;
		private readonly IUnifiedApplicationsService _unifiedApplicationsService;
		private readonly IUnitOfWork _unitOfWork;
		private readonly IPresenter<UserUnifiedApplicationUsage, UserApplicationUsage> _userApplicationUsagePresenter;
		private readonly IPresenter<DomainModel.Websites.Website, WebsiteModel> _websitePresenter;
		private readonly IWebsiteService _websiteService;

		public ApplicationController(IApplicationService applicationService,
			IWebsiteService websiteService,
			IPresenter<DomainModel.Applications.Application, ApplicationModel> applicationPresenter,
			IPresenter<DomainModel.Websites.Website, WebsiteModel> websitePresenter,
			IApplicationGridViewModelService applicationGridViewModelService,
			IActivityExceptionsService activityExceptionsService, 
			IUnifiedApplicationsService unifiedApplicationsService, 
			IPresenter<DomainModel.DTO.Applications.ApplicationStatisticsModel, RestModels.Application.ApplicationStatisticsModel> getStatsPresenter, 
			IPresenter<UnifiedApplicationActivitySummary, ApplicationGridViewModel> applicationModelPresenter, 
			IPresenter<UserUnifiedApplicationUsage, UserApplicationUsage> userApplicationUsagePresenter, 
			IUnifiedApplicationStatisticsService applicationStatisticsService, 
			IUnitOfWork unitOfWork)
		{
			_applicationService = applicationService;
			_websiteService = websiteService;
			_applicationPresenter = applicationPresenter;
			_websitePresenter = websitePresenter;
			_applicationGridViewModelService = applicationGridViewModelService;
			_activityExceptionsService = activityExceptionsService;
			_unifiedApplicationsService = unifiedApplicationsService;
			_getStatsPresenter = getStatsPresenter;
			_applicationModelPresenter = applicationModelPresenter;
			_userApplicationUsagePresenter = userApplicationUsagePresenter;
			_applicationStatisticsService = applicationStatisticsService;
			_unitOfWork = unitOfWork;
		}

		[HttpGet]
		[Route("")]
		[SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<UnifiedApplication>), Description = "PaginationResult[UnifiedApplication]")]
		public IHttpActionResult GetAll([FromUri] GetCollectionQueryParams<ApplicationSpecification, ApplicationOrdering> queryParams)
		{
			// This endpoint only calls RequireAuthentication, not RequireUserRole(Admin) like
			// every other action here, so it asks for less than the other endpoints.
			this.RequireAuthentication();
			// Model binding can leave the parameter null when no query string is sent, so a
			// default instance stands in; the same applies to Filter and Order below.
			queryParams = queryParams ?? new GetCollectionQueryParams<ApplicationSpecification, ApplicationOrdering>();

			ApplicationSpecification filter = queryParams.Filter ?? new ApplicationSpecification();
			ApplicationOrdering order = queryParams.Order ?? new ApplicationOrdering();

			// The full filtered and ordered result is passed to PaginationResult with Offset and
			// Limit, so the service call itself is not given paging arguments.
			PaginationResult<UnifiedApplication> response = new PaginationResult<UnifiedApplication>(
				_unifiedApplicationsService.GetApplications(filter.AsEnumerableFilters(), order.AsOrder()),
				queryParams.Offset, queryParams.Limit);

			return Ok(response);
		}
		
		
		[HttpGet]
		[Route("{id}")]
		[SwaggerResponse(HttpStatusCode.OK, typeof(ApplicationModel), Description = "ApplicationModel")]
		[SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required roleSt: Admin")]
		public IHttpActionResult GetApplicationById([FromUri] int id)
		{
			this.RequireUserRole(UserRoleSt.Admin);

			DomainModel.Applications.Application application = _applicationService.Get(id);
			return Ok(_applicationPresenter.Present(application));
		}

		[HttpGet]
		[Route("stats")]
		[SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<ApplicationGridViewModel>), Description = "PaginationResult[ApplicationGridViewModel]")]
		[SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required roleSt: Admin")]
		[SwaggerDefaultValue("model.offset", "0")]
		[SwaggerDefaultValue("model.limit", "10")]
		public IHttpActionResult GetApplicationsStats([FromUri] GetCollectionQueryParams<UnifiedApplicationUsageDailySpecification, UnifiedApplicationUsageDailyOrdering> model)
		{
			this.RequireUserRole(UserRoleSt.Admin);

			// Filter and Order are written back onto the model here rather than kept as locals,
			// because the code below reads them through model.Filter and model.Order.
			model = model ?? new GetCollectionQueryParams<UnifiedApplicationUsageDailySpecification, UnifiedApplicationUsageDailyOrdering>();
			if (model.Filter == null)
			{
				model.Filter = new UnifiedApplicationUsageDailySpecification();
			}
			if (model.Order == null)
			{
				model.Order = new UnifiedApplicationUsageDailyOrdering();
			}

			// One specification supplies three filter sets: application activity filters, website
			// activity filters and the general enumerable filters. All three go to the statistics
			// service with the ordering.
			var src = _applicationStatisticsService.GetApplicationsActivitySummary(model.Filter.GetApplicationActivityFilters(),
				model.Filter.GetWebsiteActivityFilters(), model.Filter.AsEnumerableFilters(), model.Order.AsOrder());

			// The whole activity summary goes to GetStats without pagination, so the documented
			// offset and limit defaults of 0 and 10 do not affect this result.
			var stats = _applicationService.GetStats(src);

			var response = _getStatsPresenter.Present(stats);

			return Ok(response);
		}

		[HttpGet]
		[Route("usage")]
		[SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<ApplicationGridViewModel>), Description = "PaginationResult[ApplicationGridViewModel]")]
		[SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required roleSt: Admin")]
		[SwaggerDefaultValue("model.offset", "0")]
		[SwaggerDefaultValue("model.limit", "10")]
		public IHttpActionResult GetApplicationsUsage(
			[FromUri] GetCollectionQueryParams<UnifiedApplicationUsageDailySpecification, UnifiedApplicationUsageDailyOrdering> model)
		{
			this.RequireUserRole(UserRoleSt.Admin);

			model = model ?? new GetCollectionQueryParams<UnifiedApplicationUsageDailySpecification, UnifiedApplicationUsageDailyOrdering>();
			if (model.Filter == null)
			{
				model.Filter = new UnifiedApplicationUsageDailySpecification();
			}
			if (model.Order == null)
			{
				model.Order = new UnifiedApplicationUsageDailyOrdering();
			}

			// This is the same summary query that GetApplicationsStats builds; here it is
			// paginated instead of aggregated.
			var src = _applicationStatisticsService.GetApplicationsActivitySummary(
				model.Filter.GetApplicationActivityFilters(),
				model.Filter.GetWebsiteActivityFilters(), model.Filter.AsEnumerableFilters(), model.Order.AsOrder());

			// Pagination is applied to the domain summaries first, and Cast then maps each item
			// with the presenter. For example, with offset 0 and limit 10, only the page produced
			// from those values is converted to ApplicationGridViewModel.
			var response = new PaginationResult<UnifiedApplicationActivitySummary>(src,
				model.Offset, model.Limit).Cast(_applicationModelPresenter.Present);

			return Ok(response);
		}
		
		[HttpGet]
		[Route("{id:int}/usage")]
		[SwaggerResponse(HttpStatusCode.OK, typeof(UserApplicationUsage), Description = "UserApplicationUsage")]
		[SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required roleSt: Admin")]
		public IHttpActionResult GetApplicationUsageById([FromUri] int id, DateTime? from, DateTime? to, [FromUri] GetCollectionQueryParams<UserUnifiedApplicationUsageSpecification, UserUnifiedApplicationUsageOrdering> model)
		{
			this.RequireUserRole(UserRoleSt.Admin);

			// Unlike GetApplicationsStats, defaults go into locals here and the model itself keeps
			// null Filter and Order.
			model = model ?? new GetCollectionQueryParams<UserUnifiedApplicationUsageSpecification, UserUnifiedApplicationUsageOrdering>();

			UserUnifiedApplicationUsageSpecification filter = model.Filter ?? new UserUnifiedApplicationUsageSpecification();
			UserUnifiedApplicationUsageOrdering order = model.Order ?? new UserUnifiedApplicationUsageOrdering();

			// The from and to values are passed through unchanged and may be null when omitted;
			// any date range handling happens in GetUserApplicationUsage.
			PaginationResult<UserApplicationUsage> response = new PaginationResult<UserUnifiedApplicationUsage>(
				 _applicationService.GetUserApplicationUsage(id, from, to, filter.AsEnumerableFilters(), order.AsOrder()),
				model.Offset, model.Limit).Cast(_userApplicationUsagePresenter.Present);

			return Ok(response);
		}
		[HttpGet]
		[Route("websites/{id}")]
		[SwaggerResponse(HttpStatusCode.OK, typeof(WebsiteModel), Description = "WebsiteModel")]
		[SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required roleSt: Admin")]
		public IHttpActionResult GetWebsiteById([FromUri] int id)
		{
			this.RequireUserRole(UserRoleSt.Admin);

			DomainModel.Websites.Website websiteDomain = _websiteService.Get(id);
			return Ok(_websitePresenter.Present(websiteDomain));
		}

		[HttpGet]
		[Route("websites/{id:int}/usage")]
		[SwaggerResponse(HttpStatusCode.OK, typeof(UserApplicationUsage), Description = "UserApplicationUsage")]
		[SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required roleSt: Admin")]
		public IHttpActionResult GetWebsiteUsageById([FromUri] int id, DateTime? from, DateTime? to, [FromUri] GetCollectionQueryParams<UserUnifiedApplicationUsageSpecification, UserUnifiedApplicationUsageOrdering> model)
		{
			this.RequireUserRole(UserRoleSt.Admin);

			model = model ?? new GetCollectionQueryParams<UserUnifiedApplicationUsageSpecification, UserUnifiedApplicationUsageOrdering>();

			UserUnifiedApplicationUsageSpecification filter = model.Filter ?? new UserUnifiedApplicationUsageSpecification();
			UserUnifiedApplicationUsageOrdering order = model.Order ?? new UserUnifiedApplicationUsageOrdering();

			// This mirrors GetApplicationUsageById but queries GetUserWebsiteUsage, so the id is
			// read as a website id. The result uses the same UserUnifiedApplicationUsage
			// presenter.
			PaginationResult<UserApplicationUsage> response = new PaginationResult<UserUnifiedApplicationUsage>(
				_applicationService.GetUserWebsiteUsage(id, from, to, filter.AsEnumerableFilters(), order.AsOrder()),
				model.Offset, model.Limit).Cast(_userApplicationUsagePresenter.Present);

			return Ok(response);
		}

		[HttpPut]
		[Route("{id:int}")]
		[SwaggerResponse(HttpStatusCode.NoContent, null)]
		[SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required roleSt: Admin")]
		public IHttpActionResult UpdateApplication([FromUri, System.ComponentModel.DataAnnotations.Required] int id, [FromBodyAndUri] ApplicationUpdate updateModel)
		{
			this.RequireUserRole(UserRoleSt.Admin);

			// A null body is rejected before any service call, so nothing is staged when
			// parameters are missing.
			Require.IsFalse(updateModel == null, () => new ArgumentException<ApplicationUpdate>("Missing Parameters"));

			// The route id overwrites any Id in the body, so the URI decides which application is
			// updated.
			updateModel.Id = id;
			// Update only stages changes; nothing is committed until SaveChanges below.
			_applicationService.Update(updateModel);

			// A null ExceptionIds clears all activity exceptions for the application. A non-null
			// list, even an empty one, goes to ModifyApplicationActivityException instead.
			if (updateModel.ExceptionIds != null)
			{
				_activityExceptionsService.ModifyApplicationActivityException(updateModel.ExceptionIds, updateModel.Id);
			}
			else
			{
				_activityExceptionsService.RemoveApplicationActivityException(updateModel.Id);
			}

			// A single SaveChanges commits the application update and the exception changes
			// together, after both have been staged.
			_unitOfWork.SaveChanges();

			return StatusCode(HttpStatusCode.NoContent);
		}

		[HttpPut]
		[Route("")]
		[SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required roleSt: Admin")]
		public IHttpActionResult UpdateApplications([FromBody] PutUpdateApplicationsModel model)
		{
			this.RequireUserRole(UserRoleSt.Admin);

			// The check covers a missing body and a body without an Applications collection. Both
			// throw before either service is called.
			if (model?.Applications == null)
			{
				throw new ArgumentException<PutUpdateApplicationsModel>("Missing Parameters");
			}

			// The same batch model is given to both services, websites first and then
			// applications, and one SaveChanges commits what both staged.
			_websiteService.UpdateMany(model);
			_applicationService.UpdateMany(model);
			
			_unitOfWork.SaveChanges();

			return StatusCode(HttpStatusCode.NoContent);
		}

		[HttpPut]
		[Route("websites/{id}")]
		[SwaggerResponse(HttpStatusCode.NoContent, null)]
		[SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required roleSt: Admin")]
		public IHttpActionResult UpdateWebsite([FromUri, System.ComponentModel.DataAnnotations.Required] int id, [FromBodyAndUri] WebsiteUpdate updateModel)
		{
			this.RequireUserRole(UserRoleSt.Admin);

			Require.IsFalse(updateModel == null, () => new ArgumentException<ApplicationUpdate>("Missing Parameters"));

			// As in UpdateApplication, the route id overrides the body Id, and Update only stages
			// the change.
			updateModel.Id = id;
			_websiteService.Update(updateModel);

			// A null ExceptionIds removes the website's activity exceptions, while any non-null
			// list replaces them through ModifyWebsiteActivityException.
			if (updateModel.ExceptionIds != null)
			{
				_activityExceptionsService.ModifyWebsiteActivityException(updateModel.ExceptionIds, updateModel.Id);
			}
			else
			{
				_activityExceptionsService.RemoveWebsiteActivityException(updateModel.Id);
			}

			// Website changes and exception changes are committed together in one SaveChanges.
			_unitOfWork.SaveChanges();

			return StatusCode(HttpStatusCode.NoContent);
		}
	}
}
