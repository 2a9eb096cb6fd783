/*
 * Exposes helpdesk category administration over HTTP under the categories route: creating,
 * deleting, reading, checking usages, marking a default, updating one category and replacing the
 * folder tree. Each write action turns the REST model into a domain object or updater with an
 * injected converter. It then hands that to the repository or a category service and commits
 * through the shared unit of work before answering 201 or 204. Reads shape domain objects into
 * REST resources through the presenter facade. Only the single-category read applies per-user
 * visibility rules.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Core.Domain.Utils.Converters;
using Tallarel.Helpdesk.Application.Categories;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.CategoryFolders;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestModelConverters;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Resources.Categories;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.HelpDesk.Domain.Interface.Categories;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("categories")]
    public class CategoryController : ApiController
    {
        private readonly ICategoryRepository _categoryRepository;
        private readonly ICategoryVisibilityService _categoryVisibilityService;
        private readonly ICategoryRemovalService _categoryRemovalService;
        private readonly ICategoryUsagesService _categoryUsagesService;
        private readonly IPresenterFacade _presenter;
        /// <summary>
        /// Shared by all write actions; each calls SaveChanges after the repository or service
        /// call, so the change that call made is part of the commit.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly IRestModelConverter<CategoryUpdate, CategoryUpdater> _categoryUpdateConverter;
        private readonly ICategoryFolderTreeService _categoryFolderTreeService;
        /// <summary>
        /// Converts the whole list of tree nodes in one call, as UpdateTree uses it.
        /// </summary>
        private readonly IRestModelConverter<System.Collections.Generic.List<CategoryFolderTreeUpdate>, System.Collections.Generic.List<CategoryFolders.CategoryFolderTreeUpdater>> _categoryFolderTreeConverter;
        /// <summary>
        /// Builds a domain Category from the POST body; AddNewCategory returns the id of the object
        /// it produces.
        /// </summary>
        private readonly IRestModelConverter<NewCategory, DomainModel.Category> _newCategoryConverter;

        public CategoryController(ICategoryRepository categoryRepository,
            ICategoryVisibilityService categoryVisibilityService,
            ICategoryRemovalService categoryRemovalService,
            ICategoryUsagesService categoryUsagesService,
            IPresenterFacade presenter,
            IUnitOfWork unitOfWork,
            ICategoryFolderTreeService categoryFolderTreeService,
            IRestModelConverter<CategoryUpdate, CategoryUpdater> categoryUpdateConverter,
            IRestModelConverter<System.Collections.Generic.List<CategoryFolderTreeUpdate>, System.Collections.Generic.List<CategoryFolders.CategoryFolderTreeUpdater>> categoryFolderTreeConverter,
            IRestModelConverter<NewCategory, DomainModel.Category> newCategoryConverter)
        {
            _categoryRepository = categoryRepository;
            _categoryVisibilityService = categoryVisibilityService;
            _categoryRemovalService = categoryRemovalService;
            _categoryUsagesService = categoryUsagesService;
            _presenter = presenter;
            _unitOfWork = unitOfWork;
            _categoryFolderTreeService = categoryFolderTreeService;
            _categoryUpdateConverter = categoryUpdateConverter;
            _categoryFolderTreeConverter = categoryFolderTreeConverter;
            _newCategoryConverter = newCategoryConverter;
        }

        [HttpPost]
        [Route("")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.Created, typeof(Core.Domain.Model.Rest.GetItem<Guid>), Description = "Add new category")]
        public IHttpActionResult AddNewCategory([FromBody] NewCategory newCategory)
        {
            var category = _newCategoryConverter.Convert(newCategory);
            _categoryRepository.Add(category);
            _unitOfWork.SaveChanges();
            // The id is read after SaveChanges, so the 201 body carries whatever Id the category
            // holds once the commit has run.
            return Content(HttpStatusCode.Created, new Core.Domain.Model.Rest.GetItem<Guid>
            {
                Id = category.Id
            });
        }

        [HttpDelete]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult DeleteCategory([System.ComponentModel.DataAnnotations.Required, FromUri]Guid id)
        {
            // Removal goes to the removal service rather than the repository, then is committed;
            // the usages check is a separate GET and is not called here.
            _categoryRemovalService.RemoveCategory(id);
            _unitOfWork.SaveChanges();
            return StatusCode(HttpStatusCode.NoContent);
        }

        /// <summary>
        /// Unlike the other id routes, this one has a guid constraint, so a segment that is not a
        /// guid does not match this action.
        /// </summary>
        [HttpGet]
        [Route("{id:guid}")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.OK, typeof(CategoryFullRest))]
        public IHttpActionResult GetById([System.ComponentModel.DataAnnotations.Required, FromUri] Guid id, bool forArticle = false)
        {
            // The authenticated caller's role and user id drive the visibility checks below.
            var user = this.RequireAuthentication();
            var category = _categoryRepository.Get(id);
            
            // Only end users are filtered; any other role gets the category without visibility
            // checks.
            if(user.User.UserRoleHd == UserRoleHd.EndUser)
            {
                // A category hidden from the end user answers 404, not 403, whether the check is
                // for articles or for tickets.
                if (forArticle && !_categoryVisibilityService.IsVisibleForArticles(category.Id, user.User.Id))
                {
                    return NotFound();
                }
                // The anonymous-ticket flag short-circuits the condition, so IsVisibleForTickets
                // is only queried for categories without it. Example: an end user with
                // forArticle=false on a category flagged AvailableForAnonymousTicket passes with
                // no visibility query.
                if (!forArticle && !category.AvailableForAnonymousTicket && !_categoryVisibilityService.IsVisibleForTickets(category.Id, user.User.Id))
                {
                    return NotFound();
                }
            }
                      
            return Ok(_presenter.Present<DomainModel.Category, CategoryFullRest>(category));
        }

        [HttpGet]
        [Route("{id}/usages")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(Helpdesk.RestModels.Resources.Categories.CategoryUsage))]
        public IHttpActionResult GetUsages([System.ComponentModel.DataAnnotations.Required, FromUri] Guid id)
        {
            var usage = _categoryUsagesService.CheckUsage(id);
            // The application-layer and REST usage types share the name CategoryUsage, hence the
            // fully qualified generic arguments.
            return Ok(_presenter.Present<Tallarel.Helpdesk.Application.Categories.CategoryUsage, Helpdesk.RestModels.Resources.Categories.CategoryUsage>(usage));
        }

        [HttpPost]
        [Route("{id}/set-as-default")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult SetAsDefault([System.ComponentModel.DataAnnotations.Required, FromUri]Guid id)
        {
            // The repository marks this category as the default; the following SaveChanges commits
            // it.
            _categoryRepository.SetCategoryAsDefault(id);
            _unitOfWork.SaveChanges();
            return StatusCode(HttpStatusCode.NoContent);
        }

        [HttpPut]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult UpdateCategory([FromUri, System.ComponentModel.DataAnnotations.Required]string id, [nVision.Web.RestApi.Binders.FromBodyAndUri] CategoryUpdate update)
        {
            // The URI id overwrites any id sent in the body, so the route decides which category
            // the updater targets; the assignment must come before Convert to take effect.
            update.Id = id;
            var updater = _categoryUpdateConverter.Convert(update);
            _categoryRepository.Update(updater);
            _unitOfWork.SaveChanges();
            return StatusCode(HttpStatusCode.NoContent);
        }

        [HttpPut]
        [Route("tree")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public async Task<IHttpActionResult> UpdateTree([FromBody]CategoryFolderTreeUpdateContainer restModel)
        {
            // Items is read directly, so the request needs a body; the whole list is converted at
            // once and passed to Put as a single update.
            var update = _categoryFolderTreeConverter.Convert(restModel.Items);
            _categoryFolderTreeService.Put(update);
            // Unlike the other write actions, this commit is awaited through SaveChangesAsync.
            await _unitOfWork.SaveChangesAsync();
            return StatusCode(HttpStatusCode.NoContent);
        }        
    }
}
