/*
 * Builds the full REST form of a help-desk article from the domain article. Scalar fields are
 * copied directly and nested objects go to three presenters injected through the constructor. The
 * file presenter handles the cover, original cover, images and attachments, and the category
 * presenter handles the category. The user presenter handles the last editor, whose result then
 * passes through AsUserExtended. The presenters are reused on every call to Present, which keeps
 * no other state.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ArticlePresenters {
    using Tallarel.Helpdesk.DomainModel.Articles;
    using Tallarel.Helpdesk.DomainModel.Files;
    using Tallarel.Helpdesk.RestModels.Resources.Articles;
    using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
    using System.Linq;
    using System.Web;
    using Tallarel.Helpdesk.DomainModel.Users;
    using User = Tallarel.HelpDesk.Domain.Model.Users.Rest.User;
    using Tallarel.HelpDesk.Domain.Model.Users.Rest;
    using Tallarel.Helpdesk.DomainModel;
    using Tallarel.Helpdesk.RestModels.Resources.Categories;
    using Tallarel.Helpdesk.RestModels.Resources.Files;

    public class ArticlePresenter : IPresenter<DomainModel.Articles.Article, Helpdesk.RestModels.Resources.Articles.Article> {
        private readonly IPresenter<DomainModel.Files.File, Helpdesk.RestModels.Resources.Files.File> _filePresenter;

        private readonly IPresenter<DomainModel.Users.User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;

        private readonly IPresenter<DomainModel.Category, Helpdesk.RestModels.Resources.Categories.Category> _categoryPresenter;

        public ArticlePresenter(IPresenter<DomainModel.Files.File, Helpdesk.RestModels.Resources.Files.File> filePresenter,
            IPresenter<DomainModel.Users.User, Tallarel.HelpDesk.Domain.Model.Users.Rest.User> userPresenter,
            IPresenter<DomainModel.Category, Helpdesk.RestModels.Resources.Categories.Category> categoryPresenter) {
            _filePresenter = filePresenter;
            _userPresenter = userPresenter;
            _categoryPresenter = categoryPresenter;
        }

        public Helpdesk.RestModels.Resources.Articles.Article Present(DomainModel.Articles.Article article) {
            Helpdesk.RestModels.Resources.Articles.Article restArticle = new Helpdesk.RestModels.Resources.Articles.Article();
            restArticle.Id = article.Id.ToString();
            restArticle.DisplayId = article.DisplayId;
            restArticle.Title = article.Title;
            restArticle.Content = article.Content;
            restArticle.Status = article.Status;
            // Both cover fields are optional: a null domain cover stays null in the output instead
            // of being handed to the file presenter.
            restArticle.Cover = article.Cover != null ? _filePresenter.Present(article.Cover) : null;
            restArticle.OriginalCover = article.OriginalCover != null ? _filePresenter.Present(article.OriginalCover) : null;
            // Category and LastUpdateUser have no null guard here, so what the response holds for
            // a missing value depends entirely on how the injected presenters treat null.
            restArticle.Category = _categoryPresenter.Present(article.Category);
            restArticle.LastUpdateUser = _userPresenter.Present(article.LastUpdateUser).AsUserExtended();
            restArticle.CreationDate = article.CreationDate;
            restArticle.LastUpdateDate = article.LastUpdateDate;
            restArticle.ViewCount = article.ViewCount;
            // A null Images or Attachments collection is replaced by an empty array, so the
            // response always carries a list. For example, an article whose Attachments is null
            // yields an empty Attachments list rather than null. Each file is presented in the
            // source order.
            restArticle.Images = (article.Images ?? new DomainModel.Files.File[0]).Select(_filePresenter.Present).ToList();
            restArticle.Attachments = (article.Attachments ?? new DomainModel.Files.File[0]).Select(_filePresenter.Present).ToList();
            restArticle.CustomSettings = article.CustomSettings;
            restArticle.Deleted = article.Deleted;

            return restArticle;
        }
    }
}
