/*
 * Builds a list-item view of an article. It carries most of what ArticlePresenter emits, including
 * content, covers, category and view count, but leaves out images, attachments and custom
 * settings. Files and the category go through the two injected presenters, while the last editor
 * is converted directly with ToRest and AsUserExtended. Present keeps no state beyond those
 * presenters.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ArticlePresenters {
    using Tallarel.Helpdesk.DomainModel.Articles;
    using Tallarel.Helpdesk.DomainModel.Files;
    using Tallarel.Helpdesk.RestModels.Resources.Articles;
    using User = Tallarel.HelpDesk.Domain.Model.Users.Rest.User;
    using Tallarel.HelpDesk.Domain.Model.Users.Rest;
    using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
    using System.Web;
    using Tallarel.Helpdesk.DomainModel;
    using Category = Tallarel.Helpdesk.RestModels.Resources.Categories.Category;
    using File = Tallarel.Helpdesk.RestModels.Resources.Files.File;

    public class ArticleSimpleItemPresenter : IPresenter<DomainModel.Articles.Article, Helpdesk.RestModels.Resources.Articles.ArticleSimpleItem> {
        private readonly IPresenter<DomainModel.Files.File, Helpdesk.RestModels.Resources.Files.File> _filePresenter;
        
        private readonly IPresenter<DomainModel.Category, Helpdesk.RestModels.Resources.Categories.Category> _categoryPresenter;

        public ArticleSimpleItemPresenter(IPresenter<DomainModel.Files.File, Helpdesk.RestModels.Resources.Files.File> filePresenter,
            IPresenter<DomainModel.Category, Helpdesk.RestModels.Resources.Categories.Category> categoryPresenter) {
            _filePresenter = filePresenter;
            _categoryPresenter = categoryPresenter;
        }

        public Helpdesk.RestModels.Resources.Articles.ArticleSimpleItem Present(DomainModel.Articles.Article article) {
            return new Helpdesk.RestModels.Resources.Articles.ArticleSimpleItem {
                Id = article.Id.ToString(),
                DisplayId = article.DisplayId,
                Title = article.Title,
                Content = article.Content,
                Status = article.Status,
                Cover = article.Cover != null ? _filePresenter.Present(article.Cover) : null,
                OriginalCover = article.OriginalCover != null ? _filePresenter.Present(article.OriginalCover) : null,
                Category = _categoryPresenter.Present(article.Category),
                LastUpdateUser = article.LastUpdateUser.ToRest().AsUserExtended(),
                CreationDate = article.CreationDate,
                LastUpdateDate = article.LastUpdateDate,
                ViewCount = article.ViewCount,
                Deleted = article.Deleted
            };
        }
    }
}
