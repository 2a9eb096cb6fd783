/*
 * Maps domain articles to REST article resources, and search-index articles to lighter
 * search-result resources. The full article presenter hands every attached file, cover and images
 * alike, to an injected file presenter, so all file output is shaped in one place. The
 * search-result presenter copies flat fields and needs no collaborators. Identifiers are sent as
 * strings.
 */
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.RestApi.Presentation.Attributes;
using System.Linq;
using Resources = Tallarel.Helpdesk.RestModels.Resources;
using SearchArticle = Tallarel.Helpdesk.Search.Models.Article;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters
{
    [Presenter(typeof(Article))]
    public class ArticlePresenter : IPresenter<Article, RestModels.Resources.Article>
    {
        /// <summary>
        /// Shared by the cover and the image list, so both come out in the same file shape.
        /// </summary>
        private readonly IPresenter<File, Resources.File> _filePresenter;

        public ArticlePresenter(IPresenter<File, Resources.File> filePresenter)
        {
            _filePresenter = filePresenter;
        }

        public RestModels.Resources.Article Present(Article article)
        {
            // Category and LastUpdateUser are dereferenced directly and must not be null. A null
            // Cover stays null, while a null Images collection becomes an empty list, so Images is
            // never null in the output.
            RestModels.Resources.Article restArticle = new RestModels.Resources.Article
            {
                Id = article.Id.ToString(),
                DisplayId = article.DisplayId,
                Title = article.Title,
                Content = article.Content,
                Status = article.Status.ToString(),
                Cover = article.Cover != null ? _filePresenter.Present(article.Cover) : null,
                CategoryId = article.Category.Id.ToString(),
                LastUpdateUserId = article.LastUpdateUser.Id,
                CreationDate = article.CreationDate,
                LastUpdateDate = article.LastUpdateDate,
                ViewCount = article.ViewCount,
                Images = (article.Images ?? new File[0]).Select(_filePresenter.Present).ToList()
            };
            return restArticle;
        }
    }

    [Presenter(typeof(SearchArticle))]
    public class ArticleSearchResultPresenter : IPresenter<SearchArticle, Resources.ArticleSearchResult>
    {
        public RestModels.Resources.ArticleSearchResult Present(SearchArticle article)
        {
            return new RestModels.Resources.ArticleSearchResult
            {
                Id = article.Id.ToString(),
                DisplayId = article.DisplayId,
                Title = article.Title,
                Status = article.Status,
                LastUpdateUserId = article.LastUpdateUserId,
                LastUpdateDate = article.LastUpdateDate
            };
        }
    }
}
