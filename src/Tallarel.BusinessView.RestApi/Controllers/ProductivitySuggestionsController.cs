/*
 * Exposes productivity suggestions over HTTP: creating one, paged listing, single lookup, a
 * grouped "merged" view, and status changes for one or many ids. Reads go through
 * IProductivitySuggestionService and are shaped into REST models by the injected presenters.
 * Writes stage changes in the service and then commit with IUnitOfWork.SaveChanges, so nothing
 * persists until that call. Every action first requires authentication or the Admin role.
 * Non-admin readers are limited to suggestions whose RequesterId is their own user id.
 */
using System;
using System.Linq;
using System.Web.Http;
using Tallarel.BusinessView.Application.ProductivitySuggestions;
using Tallarel.BusinessView.DomainModel.ProductivitySuggestions;
using Tallarel.BusinessView.ProductivitySuggestions.Filters;
using Tallarel.BusinessView.ProductivitySuggestions.Ordering;
using Tallarel.BusinessView.RestModelConverters;
using Tallarel.BusinessView.RestModels.Resources;
using Tallarel.BusinessView.RestModels.Resources.New;
using Tallarel.BusinessView.RestModels.Resources.ProductivitySuggestions;
using Tallarel.BusinessView.RestModels.Resources.Update;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using NSwag.Annotations;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.BusinessView.RestApi.Controllers
{
	[RoutePrefix("productivity-suggestions")]
	[SwaggerResponse(System.Net.HttpStatusCode.Unauthorized, typeof(ServerError), Description = "Bearer token is not present or invalid")]
	[SwaggerResponse(System.Net.HttpStatusCode.InternalServerError, typeof(ServerError), Description = "Unexpected server-side error")]
	public class ProductivitySuggestionsController : ApiController
	{
		private readonly IProductivitySuggestionService _productivitySuggestionService;
		/// <summary>
		/// Three presenters map the same domain data to different REST shapes: merged groups, the
		/// full single-item view, and the lighter list item used by GetAll.
		/// </summary>
		private readonly IPresenter<DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestionMerged, RestModels.Resources.ProductivitySuggestions.ProductivitySuggestionMerged> _productivitySuggestionsMergedPresenter;
		private readonly IPresenter<DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestion, RestModels.Resources.ProductivitySuggestions.ProductivitySuggestion> _productivitySuggestionsPresenter;
		private readonly IPresenter<DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestion, ProductivitySuggestionSimple> _productivitySuggestionsSimplePresenter;
		private readonly IUnitOfWork _unitOfWork;

		/// <summary>
		/// Turns the incoming request body into a domain entity before it is handed to the service.
		/// </summary>
		private readonly IRestModelConverter<NewProductivitySuggestion, DomainModel.ProductivitySuggestions.ProductivitySuggestion> _newProductivitySuggestionConverter;

		public ProductivitySuggestionsController(IProductivitySuggestionService productivitySuggestionService,
			IPresenter<DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestion, ProductivitySuggestionSimple> productivitySuggestionsSimplePresenter,
			IPresenter<DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestion, RestModels.Resources.ProductivitySuggestions.ProductivitySuggestion> productivitySuggestionsPresenter,
			IRestModelConverter<NewProductivitySuggestion, DomainModel.ProductivitySuggestions.ProductivitySuggestion> newProductivitySuggestionConverter,
			IPresenter<DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestionMerged, RestModels.Resources.ProductivitySuggestions.ProductivitySuggestionMerged> productivitySuggestionsMergedPresenter,
			IUnitOfWork unitOfWork
		)
		{
			_productivitySuggestionService = productivitySuggestionService;
			_productivitySuggestionsSimplePresenter = productivitySuggestionsSimplePresenter;
			_productivitySuggestionsPresenter = productivitySuggestionsPresenter;
			_newProductivitySuggestionConverter = newProductivitySuggestionConverter;
			_productivitySuggestionsMergedPresenter = productivitySuggestionsMergedPresenter;
			_unitOfWork = unitOfWork;
		}

		[HttpPost]
		[Route("")]
		[SwaggerResponse(System.Net.HttpStatusCode.Created, null)]
		public IHttpActionResult AddNew([FromBody] NewProductivitySuggestion newProductivitySuggestionModel)
		{
			// Any authenticated user may create a suggestion; no role is checked here.
			this.RequireAuthentication();

			var suggestion = _newProductivitySuggestionConverter.Convert(newProductivitySuggestionModel);
			_productivitySuggestionService.Add(suggestion);
			// The service call only stages the entity; SaveChanges commits it, so 201 is returned
			// only after the commit has succeeded.
			_unitOfWork.SaveChanges();
			return StatusCode(System.Net.HttpStatusCode.Created);
		}

		[HttpGet]
		[Route("")]
		[SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(PaginationResult<ProductivitySuggestionSimple>), Description = "PaginationResult[ProductivitySuggestionSimple]")]
		public IHttpActionResult GetAll([FromUri] GetCollectionQueryParams<ProductivitySuggestionSpecification, ProductivitySuggestionOrdering> queryParams)
		{
			var userInfo = this.RequireAuthentication();

			// The query object, its Filter and its Order may each be missing from the query
			// string, so defaults are built and later calls never dereference null.
			queryParams = queryParams ?? new GetCollectionQueryParams<ProductivitySuggestionSpecification, ProductivitySuggestionOrdering>();
			var specification = queryParams.Filter ?? new ProductivitySuggestionSpecification();
			var ordering = queryParams.Order ?? new ProductivitySuggestionOrdering();
			// For non-admins RequesterId is overwritten with their own id, so any requester value
			// the client put in the filter is ignored and only their own suggestions are listed.
			if (userInfo.User.UserRoleBv != Core.Domain.Model.Users.BusinessView.UserRoleSt.Admin)
			{
				specification.RequesterId = userInfo.User.Id;
			}

			// The full filtered and ordered result is passed to PaginationResult together with
			// Offset and Limit, and Cast maps each item through the simple presenter.
			var productivitySuggestions = _productivitySuggestionService.GetProductivitySuggestions(null, specification.AsEnumerableFilters(), ordering.AsOrder());
			var result = new PaginationResult<DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestion>
				(productivitySuggestions, queryParams.Offset, queryParams.Limit)
				.Cast<ProductivitySuggestionSimple>(_productivitySuggestionsSimplePresenter.Present);

			return Ok(result);
		}

		[HttpGet]
		[Route("{id:guid}")]
		[SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestModels.Resources.ProductivitySuggestions.ProductivitySuggestion), Description = "ProductivitySuggestion")]
		public IHttpActionResult GetById([FromUri] GetItem<Guid> getItem)
		{
			var userInfo = this.RequireAuthentication();

			// Non-admins are checked by listing their own suggestions and looking for the id. A
			// miss returns 404, so the response is the same whether the id belongs to another user
			// or does not exist.
			if (userInfo.User.UserRoleBv != Core.Domain.Model.Users.BusinessView.UserRoleSt.Admin)
			{
				var ownSpecification = new ProductivitySuggestionSpecification { RequesterId = userInfo.User.Id };
				var ownSuggestions = _productivitySuggestionService.GetProductivitySuggestions(null, ownSpecification.AsEnumerableFilters(), new ProductivitySuggestionOrdering().AsOrder());
				if (!ownSuggestions.Any(x => x.Id == getItem.Id))
				{
					return NotFound();
				}
			}

			// Admins skip the ownership check and may read any suggestion by id.
			var savedSuggestion = _productivitySuggestionService.Get(getItem.Id);
			return Ok(_productivitySuggestionsPresenter.Present(savedSuggestion));
		}

		[HttpGet]
		[Route("merged")]
		[SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(PaginationResult<RestModels.Resources.ProductivitySuggestions.ProductivitySuggestionMerged>), Description = "PaginationResult[ProductivitySuggestionMerged]")]
		public IHttpActionResult GetMerged([FromUri] GetCollectionQueryParams<ProductivitySuggestionSpecification, ProductivitySuggestionGroupOrdering> queryParams)
		{
			var userInfo = this.RequireAuthentication();

			queryParams = queryParams ?? new GetCollectionQueryParams<ProductivitySuggestionSpecification, ProductivitySuggestionGroupOrdering>();
			var specification = queryParams.Filter ?? new ProductivitySuggestionSpecification();
			var ordering = queryParams.Order ?? new ProductivitySuggestionGroupOrdering();
			// Same forced RequesterId rule as GetAll, so non-admins only see groups built from
			// their own suggestions.
			if (userInfo.User.UserRoleBv != Core.Domain.Model.Users.BusinessView.UserRoleSt.Admin)
			{
				specification.RequesterId = userInfo.User.Id;
			}

			// Paging here works on groups, not on single suggestions: the ordering is a group
			// ordering and the page is cut from the grouped result.
			var groups = _productivitySuggestionService.GetProductivitySuggestionsGrouped(specification.AsEnumerableFilters(), ordering.AsOrder());

			// Limit is read with .Value, so this action requires a Limit; an empty nullable throws
			// InvalidOperationException.
			var suggestions = new PaginationResult<DomainModel.DTO.ProductivitySuggestions.ProductivitySuggestionGroup>
				(groups, queryParams.Offset, queryParams.Limit.Value);

			// Only the current page of groups is expanded, and the same filters are passed again
			// so the merge sees the same set of suggestions that produced the groups.
			var mergedSuggestions = _productivitySuggestionService.GetProductivitySuggestionsMerged(
					suggestions.Items,
					specification.AsEnumerableFilters()
				)
				.ToList()
				.Select(x =>
				{
					return _productivitySuggestionsMergedPresenter.Present(x);
				})
				.ToList();

			// Total comes from the group page because mergedSuggestions holds only the current
			// page's items; clients therefore page by group count.
			var result = new PaginationResult<RestModels.Resources.ProductivitySuggestions.ProductivitySuggestionMerged>
				(mergedSuggestions, queryParams.Offset, queryParams.Limit.Value, suggestions.Total);

			return Ok(result);
		}

		[HttpPut]
		[Route("{id:guid}")]
		[SwaggerResponse(System.Net.HttpStatusCode.NoContent, null)]
		[SwaggerResponse(System.Net.HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "Required roleSt: Admin")]
		public IHttpActionResult Update([FromUri] Guid id, [FromBody] ProductivitySuggestionUpdate productivitySuggestionUpdate)
		{
			// Only Admin may change status; the role check runs before any data is touched.
			this.RequireUserRole(Core.Domain.Model.Users.BusinessView.UserRoleSt.Admin);

			// The body supplies the new status, a comment and the RejectConflicted flag, all
			// passed unchanged to the service together with the id from the route.
			_productivitySuggestionService.SetStatus(id, productivitySuggestionUpdate.Status, productivitySuggestionUpdate.Comment, productivitySuggestionUpdate.RejectConflicted);
			_unitOfWork.SaveChanges();

			return StatusCode(System.Net.HttpStatusCode.NoContent);
		}

		[HttpPut]
		[Route("")]
		[SwaggerResponse(System.Net.HttpStatusCode.NoContent, null)]
		[SwaggerResponse(System.Net.HttpStatusCode.Forbidden, typeof(Tallarel.nVision.Web.Exceptions.RestModel.ErrorRestModel), Description = "Required roleSt: Admin")]
		public IHttpActionResult UpdateMany([FromBody] ProductivitySuggestionMultiUpdate productivitySuggestionUpdate)
		{
			this.RequireUserRole(Core.Domain.Model.Users.BusinessView.UserRoleSt.Admin);

			// Every id in the body is passed to one service call and committed by a single
			// SaveChanges, so the whole batch is saved in one commit.
			_productivitySuggestionService.SetStatus(productivitySuggestionUpdate.Ids, productivitySuggestionUpdate.Status, productivitySuggestionUpdate.Comment, productivitySuggestionUpdate.RejectConflicted);
			_unitOfWork.SaveChanges();

			return StatusCode(System.Net.HttpStatusCode.NoContent);
		}
	}
}
