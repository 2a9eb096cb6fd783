/*
 * Reduces a domain article to the small search-result shape: identifiers, title, status, and who
 * last changed it and when, with no content, files or category.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ArticlePresenters {
    using Tallarel.Helpdesk.RestModels.Resources.Articles;
    using User = HelpDesk.Domain.Model.Users.Rest.User;
    using Tallarel.HelpDesk.Domain.Model.Users.Rest;
    using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
    using System.Web;

    public class ArticleSearchResultPresenter : IPresenter<Tallarel.Helpdesk.DomainModel.Articles.Article, Tallarel.Helpdesk.RestModels.Resources.Articles.ArticleSearchResult> {
        public Tallarel.Helpdesk.RestModels.Resources.Articles.ArticleSearchResult Present(DomainModel.Articles.Article article) {
            return new Helpdesk.RestModels.Resources.Articles.ArticleSearchResult {
                Id = article.Id.ToString(),
                DisplayId = article.DisplayId,
                Title = article.Title,
                Status = article.Status,
                LastUpdateUser = article.LastUpdateUser.ToRest().AsUserExtended(),
                LastUpdateDate = article.LastUpdateDate
            };
        }
    }
}
