/*
 * Serves article endpoints over an article repository and a unit of work. Injected converters turn
 * incoming REST models into a domain Article or ArticleUpdater objects, and each write ends with
 * SaveChanges. Reads and view-count increments resolve the route id through GetArticle, which
 * accepts either a Guid or a legacy integer id. End users also pass status and category-visibility
 * checks before an article is presented. A separate check-delete endpoint reports the subjects of
 * automations that reference an article.
 */
#region

using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.KnowledgeBase;
using Tallarel.Helpdesk.Automations;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.KnowledgeBase;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestModelConverters;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Update;
using NSwag.Annotations;
using Tallarel.HelpDesk.Domain.Interface.Categories;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net;
using System.Web.Http;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Binders;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

#endregion

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    /// <summary>
    ///     Controller to handle all requests regarding articles.
    /// </summary>
    [RoutePrefix("articles")]
    public class ArticleController : ApiController
    {
        private readonly IArticleApplicationService _articleApplicationService;
        private readonly IArticleRepository _articleRepository;
        private readonly IAutomationRepository _automationRepository;
        /// <summary>
        /// Maps a single-article update model to one ArticleUpdater; the multi-article converter
        /// below yields a sequence of them.
        /// </summary>
        private readonly IRestModelConverter<ArticleUpdate, ArticleUpdater> _articleUpdateConverter;
        private readonly ICategoryVisibilityService _categoryVisibilityService;
        private readonly IRestModelConverter<ArticlesUpdate, IEnumerable<ArticleUpdater>> _multipleArticlesUpdateConverter;
        private readonly IRestModelConverter<NewArticle, Article> _newArticleConverter;
        private readonly IPresenterFacade _presenter;
        private readonly IUnitOfWork _unitOfWork;

        public ArticleController(IArticleRepository articleRepository,
            IArticleApplicationService articleApplicationService,
            IUnitOfWork unitOfWork,
            IPresenterFacade presenter,
            IRestModelConverter<NewArticle, Article> newArticleConverter,
            IRestModelConverter<ArticleUpdate, ArticleUpdater> articleUpdateConverter,
            IRestModelConverter<ArticlesUpdate, IEnumerable<ArticleUpdater>> multipleArticlesUpdateConverter,
            IAutomationRepository automationRepository,
            ICategoryVisibilityService categoryVisibilityService)
        {
            _articleRepository = articleRepository;
            _articleApplicationService = articleApplicationService;
            _unitOfWork = unitOfWork;
            _presenter = presenter;

            _newArticleConverter = newArticleConverter;
            _articleUpdateConverter = articleUpdateConverter;
            _multipleArticlesUpdateConverter = multipleArticlesUpdateConverter;
            _automationRepository = automationRepository;
            _categoryVisibilityService = categoryVisibilityService;
        }

        [SwaggerResponse(HttpStatusCode.Created, typeof(GetItem<Guid>), Description = "Object has been created")]
        [Route(""), HttpPost]
        [TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
        public IHttpActionResult AddNewArticle([FromBody] NewArticle newArticleModel)
        {
            // The converter builds the domain entity; its Id is read only after SaveChanges for
            // the 201 body.
            var article = _newArticleConverter.Convert(newArticleModel);
            _articleRepository.Add(article);
            _unitOfWork.SaveChanges();
            return Content(HttpStatusCode.Created, new GetItem<Guid> { Id = article.Id });
        }

        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        [Route("{id:guid}/check-delete")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [HttpGet]
        public IHttpActionResult CheckDeleteArticle([FromUri] GetItem<Guid> param)
        {
            // Automations that reference this article; when there are any, their Subject values
            // are returned with 200, otherwise 204 with no body.
            var automations = _automationRepository.AutomationWithArticle(param.Id);
            if (automations.Any())
            {
                return Ok(automations.Select(a => a.Subject).ToArray());
            }
            return StatusCode(HttpStatusCode.NoContent);
        }

        /// <summary>
        ///     Deletes the specified value.
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <returns>
        ///     <para> <see cref="HttpStatusCode.NoContent" /> once the article has been deleted. </para>
        /// </returns>
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        [Route("{id:guid}")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [HttpDelete]
        public IHttpActionResult DeleteArticle([FromUri] GetItem<Guid> param)
        {
            // Repeats the Admin check from the attribute inside the action before anything is
            // deleted.
            this.RequireUserRole(UserRoleHd.Admin);
            _articleRepository.Delete(param.Id);
            _unitOfWork.SaveChanges();
            return StatusCode(HttpStatusCode.NoContent);
        }

        /// <summary>
        ///     Gets an article specified by an id. The parameter can be an Integer or Guid (account for backward compatibility)
        /// </summary>
        /// <param name="id">The parameter.</param>
        /// <returns>
        ///     <para> <see cref="HttpStatusCode.OK" /> if both the HTTP GET request itself and the value are valid </para>
        ///     <para>
        ///         <see cref="HttpStatusCode.Forbidden" /> if the User is not allowed to access the article
        ///     </para>
        /// </returns>
        [SwaggerResponse(HttpStatusCode.OK, typeof(Tallarel.Helpdesk.RestModels.Resources.Articles.Article))]
        [Route("{id:regex(^((\\d+)|([0-9a-fA-F\\-]{32,36}))$)}")]  // Only valid Integers or GUIDs in the link
        [TallarelAuthorize]
        [HttpGet]
        public IHttpActionResult GetById([Required] [FromUri] string id)
        {
            var userIdentity = this.RequireAuthentication();
            // The route regex lets through all-digit ids or 32 to 36 hex and hyphen characters;
            // GetArticle decides which lookup to use.
            var article = GetArticle(id);
            // Only end users are restricted: they see published articles in categories
            // visible to them. Every other role sees any status.
            if (userIdentity.User.UserRoleHd == UserRoleHd.EndUser)
            {
                if (article.Status != ArticleStatus.Published)
                {
                    return StatusCode(HttpStatusCode.Forbidden);
                }
                // Reads article.Category.Id, so an article without a category would fail here for
                // end users only.
                if (!_categoryVisibilityService.IsVisibleForArticles(article.Category.Id, userIdentity.User.Id))
                {
                    return StatusCode(HttpStatusCode.Forbidden);
                }
            }
            // The presenter maps the domain Article onto the REST resource type returned to the
            // caller.
            return Ok(_presenter.Present<Article, Tallarel.Helpdesk.RestModels.Resources.Articles.Article>(article));
        }

        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        [Route("{id}/increment-view-count")]
        [TallarelAuthorize]
        [HttpPost]
        public IHttpActionResult IncrementArticleViewCount([Required] [FromUri] string id)
        {
            // This route has no regex constraint, so any string reaches GetArticle, and one that
            // is neither a Guid nor an int ends in its exception.
            var userIdentity = this.RequireAuthentication();
            var article = GetArticle(id);
            // Resolves the article first so the service always receives the Guid Id, even when the
            // caller used a legacy integer id.
            _articleApplicationService.IncrementViewCountAndSaveChanges(article.Id, userIdentity.User);
            _unitOfWork.SaveChanges();
            return StatusCode(HttpStatusCode.NoContent);
        }

        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        [Route("{id:guid}", Name = "UpdateArticleById")]
        [TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
        [HttpPut]
        public IHttpActionResult UpdateArticle([FromUri, Required] Guid id,
                                               [FromBodyAndUri] ArticleUpdate updateModel)
        {
            // The route Guid overwrites the model's Id as a string before conversion, so the URL
            // decides which article is updated.
            updateModel.Id = id.ToString();
            var updater = _articleUpdateConverter.Convert(updateModel);
            _articleRepository.Update(updater);
            _unitOfWork.SaveChanges();
            return StatusCode(HttpStatusCode.NoContent);
        }

        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        [Route("")]
        [TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
        [HttpPut]
        public IHttpActionResult UpdateArticles([FromBodyAndUri] ArticlesUpdate articlesUpdateModel)
        {
            // All updaters are applied to the repository first and then saved with a single
            // SaveChanges call.
            var updaters = _multipleArticlesUpdateConverter.Convert(articlesUpdateModel);
            foreach (var updater in updaters)
            {
                _articleRepository.Update(updater);
            }
            _unitOfWork.SaveChanges();
            return StatusCode(HttpStatusCode.NoContent);
        }

        /// <summary>
        /// Tries Guid first, then int. For example, "1234" fails Guid.TryParse and is looked up as
        /// integer 1234, while a 32-digit string such as "12345678901234567890123456789012" matches
        /// both regex branches but parses as a Guid and takes the Guid lookup.
        /// </summary>
        private Article GetArticle(string parameterId)
        {
            Guid guidId;
            if (Guid.TryParse(parameterId, out guidId))
            {
                return _articleRepository.Get(guidId);
            }

            // Identify the legacy numerical Id
            int id;
            // A digit string beyond int range, such as "99999999999", passes the route regex but
            // fails here and falls through to the exception.
            if (int.TryParse(parameterId, out id))
            {
                return _articleRepository.Get(id);
            }

            // Reached when the id parses as neither a Guid nor an int.
            throw new ArgumentException<Article>("cannot convert id");
        }
    }
}
