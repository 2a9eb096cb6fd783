/*
 * Serves the /articles REST endpoints for listing, fetching, creating, updating and deleting
 * articles, and for counting views. Each handler first checks the caller's identity or role
 * through the NancyModuleExtensions guards. It then binds request data, calls the repository or
 * application service, commits writes through the unit of work, and maps domain articles to
 * resource models through the presenter. Basic-role users only ever see published articles, both
 * in lists and on single fetches.
 */
using Tallarel.Helpdesk.Application.KnowledgeBase;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.KnowledgeBase;
using Tallarel.Helpdesk.Pagination;
using Tallarel.Helpdesk.RestApi.Models;
using Tallarel.Helpdesk.RestApi.Presentation;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.Helpdesk.UnitOfWork;
using Nancy;
using Nancy.ModelBinding;
using System;
using System.Linq;

namespace Tallarel.Helpdesk.RestApi.Modules
{
    public class ArticleModule : NancyModule
    {
        /// <summary>
        /// Kept in a field so that GetArticle, which lives outside the constructor's route lambdas,
        /// can reach the repository.
        /// </summary>
        private readonly IArticleRepository _articleRepository;

        public ArticleModule(IArticleRepository articleRepository, IArticleApplicationService articleApplicationService, IUnitOfWork unitOfWork, IPresenterFacade presenter) : base("/articles")
        {
            _articleRepository = articleRepository;

            Get["/"] = _ =>
            {
                var user = this.RequireAuthentication();

                var parameters = this.Bind<GetCollectionQueryParams<ArticleSpecification>>();

                // A request without a filter falls back to an empty specification. For Basic users
                // the status list is then overwritten with Published alone, replacing whatever
                // statuses the client asked for.
                var filter = parameters.Filter ?? new ArticleSpecification();
                if (user.User.UserRole == UserRole.Basic) filter.Status = new[] {ArticleStatus.Published};

                var articles  = articleRepository.Get(filter.AsEnumerableFilters);
                // Paging is applied to the whole filtered sequence, using the bound offset and
                // limit.
                var collection = new PaginationResult<Article>(articles, parameters.Offset, parameters.Limit);

                // Cast maps each article on the page through the presenter, so the JSON holds
                // resource models rather than domain entities.
                return Response.AsJson(collection.Cast<RestModels.Resources.Article>(presenter.Present<Article, RestModels.Resources.Article>));
            };

            Get["/{id}"] = a =>
            {
                var user = this.RequireAuthentication();

                // The id segment may be a Guid or an integer; GetArticle resolves either form.
                // Authentication is checked before the lookup.
                var article = GetArticle((string)a.id);

                // Basic users get 403 for an article that exists but is not published, instead of
                // its content.
                if (user.User.UserRole == UserRole.Basic && article.Status != ArticleStatus.Published) return HttpStatusCode.Forbidden;

                return Response.AsJson(presenter.Present<Article, RestModels.Resources.Article>(article));
            };

            Post["/"] = _ =>
            {
                this.RequireUserRole(UserRole.Advanced, UserRole.Standard);

                var parameters = this.Bind<NewArticle>();

                var entity = articleApplicationService.AddArticle(parameters);

                // Commits the entity added by the service; the response then presents that
                // returned entity with 201.
                unitOfWork.SaveChanges();

                return Response.AsJson(presenter.Present<Article, RestModels.Resources.Article>(entity)).WithStatusCode(HttpStatusCode.Created);
            };

            Put["/{id}"] = _ =>
            {
                this.RequireUserRole(UserRole.Advanced, UserRole.Standard);

                // The route id is not read separately; the article to change is identified only by
                // what binds into ArticleUpdate.
                var parameters = this.Bind<ArticleUpdate>();

                articleApplicationService.UpdateArticle(parameters);

                unitOfWork.SaveChanges();

                return HttpStatusCode.NoContent;
            };

            Delete["/{id}"] = _ =>
            {
                // Only Advanced users may delete, which is narrower than create and update.
                this.RequireUserRole(UserRole.Advanced);

                var parameters = this.Bind<GetItem<Guid>>();

                articleRepository.Delete(parameters.Id);

                unitOfWork.SaveChanges();

                return HttpStatusCode.NoContent;
            };

            Post["/{id}/increment-view-count"] = a =>
            {
                // Only Basic-role callers pass this guard. Unlike the other writes, no SaveChanges
                // call follows; the service method receives the article id and the calling user.
                var user = this.RequireUserRole(UserRole.Basic);

                var article = GetArticle((string)a.id);

                articleApplicationService.IncrementViewCountAndSaveChanges(article.Id, user.User);

                return HttpStatusCode.NoContent;
            };
        }

        /// <summary>
        /// Tries Guid first, then int: "42" is not a Guid, so Get(42) is used, while "abc" matches
        /// neither and throws ArgumentException&lt;Article&gt;.
        /// </summary>
        private Article GetArticle(string parameterId)
        {
            if (Guid.TryParse(parameterId, out Guid guid)) return _articleRepository.Get(guid);
            if (int.TryParse(parameterId, out int id)) return _articleRepository.Get(id);
            throw new ArgumentException<Article>("cannot convert id");
        }
    }
}
