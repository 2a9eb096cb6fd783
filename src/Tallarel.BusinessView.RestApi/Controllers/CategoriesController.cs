/*
 * Exposes categories as a REST resource with paged listing, lookup by id, and create, rename and
 * delete. Reads go through the repository and are turned into REST models by the presenter. Writes
 * go through the categories service and are then committed with SaveChanges on the unit of work in
 * the same request. Read endpoints only check that the caller is authenticated, while write
 * endpoints require the Admin role before doing any work.
 */
using System;
using System.Linq;
using System.Net;
using System.Web.Http;
using Tallarel.BusinessView.Categories;
using Tallarel.BusinessView.RestModels.Resources.Categories;
using Tallarel.BusinessView.RestModels.Resources.New;
using Tallarel.BusinessView.RestModels.Resources.Update;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.BusinessView;
using Tallarel.nVision.Web.Exceptions.RestModel;
using Tallarel.nVision.Web.NSwag.DefaultValue;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;
using Category = Tallarel.BusinessView.DomainModel.Categories.Category;

namespace Tallarel.BusinessView.RestApi.Controllers
{
    [RoutePrefix("categories")]
    [SwaggerResponse(HttpStatusCode.Unauthorized, typeof(ServerError), Description = "Bearer token is not present or invalid")]
    [SwaggerResponse(HttpStatusCode.InternalServerError, typeof(ServerError), Description = "Unexpected server-side error")]
    public class CategoriesController : ApiController
    {
        private readonly ICategoriesService _categoriesService;
        private readonly ICategoryRepository _categoryRepository;
        /// <summary>
        /// Maps a domain category to its REST representation for both the list and the single-item
        /// responses.
        /// </summary>
        private readonly IPresenter<Category, RestModels.Resources.Categories.Category> _presenter;
        private readonly IUnitOfWork _unitOfWork;

        public CategoriesController(IPresenter<Category, RestModels.Resources.Categories.Category> presenter, ICategoryRepository categoryRepository, ICategoriesService categoriesService, IUnitOfWork unitOfWork)
        {
            _presenter = presenter;
            _categoryRepository = categoryRepository;
            _categoriesService = categoriesService;
            _unitOfWork = unitOfWork;
        }

        [HttpGet]
        [SwaggerDefaultValue("model.offset", "0")]
        [SwaggerDefaultValue("model.limit", "10")]
        [Route("")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<RestModels.Resources.Categories.Category>), Description = "PaginationResult[Category]")]
        public IHttpActionResult GetAll([FromUri]GetCollectionQueryParams queryParams)
        {
            this.RequireAuthentication();

            // When no query parameters bind, queryParams can be null, so a default instance
            // supplies the offset and limit instead.
            queryParams = queryParams ?? new GetCollectionQueryParams();

            // Categories are sorted by Id before paging, so successive requests page through one
            // fixed order. For example, offset 10 with limit 10 takes the 11th to 20th categories
            // by Id. Each item on the page is then presented.
            var paginationResult = new PaginationResult<Category>(_categoryRepository.GetAll()
                    .OrderBy(category => category.Id), queryParams.Offset, queryParams.Limit)
                .Cast(_presenter.Present);

            return Ok(paginationResult);
        }

        [HttpGet]
        [Route("{id}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestModels.Resources.Categories.Category), Description = "Category")]
        public IHttpActionResult GetById([FromUri] Guid id)
        {
            this.RequireAuthentication();

            var category = _categoryRepository.Get(id);
            // An unknown id gives 404 rather than an empty body.
            if (category == null)
                return StatusCode(HttpStatusCode.NotFound);

            return Ok(_presenter.Present(category));
        }

        [HttpPost]
        [Route("")]
        [SwaggerResponse(HttpStatusCode.Created, typeof(NewCategoryId), Description = "NewCategoryId")]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required roleSt: Admin")]
        public IHttpActionResult AddCategory([FromBody] NewCategory newCategory)
        {
            this.RequireUserRole(UserRoleSt.Admin);

            // The Id is generated here rather than by the store, so the same value can be returned
            // to the client in the 201 body.
            var category = new Category
            {
                Id = Guid.NewGuid(),
                Name = newCategory.Name
            };

            _categoriesService.Add(category);
            // The service call and the commit are separate steps. SaveChanges runs right after the
            // service call so the new category is persisted before the response is sent.
            _unitOfWork.SaveChanges();

            return Content(HttpStatusCode.Created, new NewCategoryId{id = category.Id});
        }

        [HttpPut]
        [Route("{id}")]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required roleSt: Admin")]
        public IHttpActionResult UpdateCategory([FromUri]Guid id, [FromBody] CategoryUpdate update)
        {
            this.RequireUserRole(UserRoleSt.Admin);

            // Only Id and Name go to the service. The id comes from the route, and the body
            // supplies just the new name.
            _categoriesService.Update(new CategoryUpdater
            {
                Id = id,
                Name = update.Name
            });
            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        [HttpDelete]
        [Route("{id}")]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        [SwaggerResponse(HttpStatusCode.Forbidden, typeof(ErrorRestModel), Description = "Required roleSt: Admin")]
        public IHttpActionResult DeleteCategory([FromUri] Guid id)
        {
            this.RequireUserRole(UserRoleSt.Admin);

            // The response is 204 whenever Delete and SaveChanges return without throwing. The
            // controller does not check first whether the id exists.
            _categoriesService.Delete(id);
            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }
    }
}
