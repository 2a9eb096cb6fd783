/*
 * Turns an article into a minimal reference made of its id, display id and title. A null article
 * becomes a placeholder flagged as removed, so callers holding a reference to a missing article
 * still get an object rather than null.
 */
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.RestApi.Presentation.Attributes;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters
{
    [Presenter(typeof(Article))]
    public class ArticleSimplePresenter: IPresenter<Article, RestModels.Resources.ArticleSimple>
    {
        public RestModels.Resources.ArticleSimple Present(Article presentable)
        {
            return presentable != null
                ? new RestModels.Resources.ArticleSimple
                {
                    Id = presentable.Id.ToString(),
                    DisplayId = presentable.DisplayId,
                    Title = presentable.Title
                }
                : new RestModels.Resources.ArticleSimple
                {
                    Removed = true
                };
        }
    }
}
