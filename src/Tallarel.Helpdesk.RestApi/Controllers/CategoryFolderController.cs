/*
 * Serves administrator-only HTTP endpoints for category folders under the "category-folders" route
 * prefix. Each action parses or converts its input, passes it to the folder service, and, for
 * writes, then calls SaveChanges on the shared unit of work, so an exception from the service
 * skips the save. Delete and read take the id as a string and parse it with ParseGuid, while
 * update binds a Guid and writes it over the body's id. The read builds its response through the
 * presenter facade.
 */
using System;
using System.Net;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.CategoryFolders;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestModelConverters;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Resources.CategoryFolders;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Binders;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    using DomainModelCategoryFolder = DomainModel.CategoryFolder.CategoryFolder;

    /// <summary>
    /// Administrator-only create, read, update and delete for category folders.
    /// </summary>
    [RoutePrefix("category-folders")]
    public class CategoryFolderController : ApiController
    {
        /// <summary>
        /// The folder service does the domain work; this controller only converts input, calls it
        /// and saves.
        /// </summary>
        private readonly ICategoryFolderService _categoryFolderService;
        private readonly IPresenterFacade _presenter;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Turns the update REST model into the updater the service applies, while the new-folder
        /// converter below builds the domain entity itself.
        /// </summary>
        private readonly IRestModelConverter<CategoryFolderUpdate, CategoryFolderUpdater> _categoryFolderUpdateConverter;
        private readonly IRestModelConverter<NewCategoryFolder, DomainModelCategoryFolder> _newCategoryFolder;

        public CategoryFolderController(ICategoryFolderService categoryFolderService,
            IRestModelConverter<CategoryFolderUpdate, CategoryFolderUpdater> categoryFolderUpdateConverter,
            IRestModelConverter<NewCategoryFolder, DomainModelCategoryFolder> newCategoryFolder,
            IPresenterFacade presenter,
            IUnitOfWork unitOfWork)
        {
            _categoryFolderService = categoryFolderService;
            _categoryFolderUpdateConverter = categoryFolderUpdateConverter;
            _newCategoryFolder = newCategoryFolder;
            _presenter = presenter;
            _unitOfWork = unitOfWork;
        }

        [HttpPost]
        [Route("")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.Created, typeof(Core.Domain.Model.Rest.GetItem<Guid>))]
        public IHttpActionResult AddNewCategoryFolder([FromBody] NewCategoryFolder restModel)
        {
            var folder = _newCategoryFolder.Convert(restModel);
            _categoryFolderService.Add(folder);
            // The Id in the Created body is read from this same folder object after SaveChanges
            // runs.
            _unitOfWork.SaveChanges();
            return Content(HttpStatusCode.Created, new Core.Domain.Model.Rest.GetItem<Guid>()
            {
                Id = folder.Id,
            });
        }

        [HttpDelete]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult Delete(string id)
        {
            // The id is parsed before the service is called, so a malformed id such as "abc"
            // throws before any deletion is attempted.
            var idGuid = ParseGuid(id);
            _categoryFolderService.Delete(idGuid);
            _unitOfWork.SaveChanges();
            return StatusCode(HttpStatusCode.NoContent);
        }       
        
        /// <summary>
        /// This read is restricted to administrators, unlike the category read which any signed-in
        /// user can call.
        /// </summary>
        [HttpGet]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(CategoryFolder))]
        public IHttpActionResult GetById(string id)
        {
            var idGuid = ParseGuid(id);
            // The folder goes to the presenter as the service returns it; this action has no
            // not-found branch of its own.
            var folder = _categoryFolderService.Get(idGuid);
            return Ok(_presenter.Present<DomainModelCategoryFolder, CategoryFolder>(folder));
        }

        [HttpPut]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult UpdateCategoryFolder([System.ComponentModel.DataAnnotations.Required, FromUri]Guid id, [FromBodyAndUri]CategoryFolderUpdate update)
        {
            // The route id replaces the body id, so the URL always decides which folder is
            // updated.
            update.Id = id;
            var updater = _categoryFolderUpdateConverter.Convert(update);
            _categoryFolderService.Update(updater);
            // One SaveChanges after the service update stores all changes made through the updater
            // together.
            _unitOfWork.SaveChanges();
            return StatusCode(HttpStatusCode.NoContent);
        }
        
        /// <summary>
        /// Turns a route string into a Guid and throws an ArgumentException marked Forbidden when
        /// it does not parse, for example "abc". A null id throws on ToString before the parse.
        /// </summary>
        private Guid ParseGuid(object id)
        {
            Guid idGuid;
            // Guid.TryParse accepts the usual forms, such as with or without hyphens or braces;
            // any other text reaches the throw.
            if (!Guid.TryParse(id.ToString(), out idGuid))
            {
                throw new ArgumentException<Guid>("Argument is not guid", ExceptionType.Undefined);
            }

            return idGuid;
        }
    }
}
