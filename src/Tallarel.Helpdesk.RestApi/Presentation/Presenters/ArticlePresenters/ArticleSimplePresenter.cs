/*
 * Produces the minimal reference to an article and masks what the requesting user may not see. The
 * requesting origin is read from the injected origin context on each call. The category visibility
 * service is asked whether a given category is visible to a given user. Masking changes only
 * DisplayId and Title, while Id, Deleted and Status are always sent, so the reference itself still
 * reaches every caller.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ArticlePresenters {
    using Tallarel.Helpdesk.DomainModel;
    using Tallarel.Helpdesk.DomainModel.Articles;
    using Tallarel.Helpdesk.RestModels.Resources.Articles;
    using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
    using System.Web;
    using Tallarel.HelpDesk.Domain;
    using Tallarel.HelpDesk.Domain.Interface.Categories;

    public class ArticleSimplePresenter : Presentation.Presenters.IPresenter<DomainModel.Articles.Article,Helpdesk.RestModels.Resources.Articles.ArticleSimple> {
        private readonly IOriginContext _originContext;

        private readonly ICategoryVisibilityService _categoryVisibilityService;

        public ArticleSimplePresenter(IOriginContext originContext, ICategoryVisibilityService categoryVisibilityService) {
            _originContext = originContext;
            _categoryVisibilityService = categoryVisibilityService;
        }

        public Helpdesk.RestModels.Resources.Articles.ArticleSimple Present(DomainModel.Articles.Article presentable) {
            Origin origin = _originContext.Origin;
            bool isVisible = true;

            // Only user origins with the EndUser role are checked, and such an origin must carry a
            // User. For them, unpublished articles and articles in categories hidden from that
            // user are masked. All other origins see everything.
            if (origin.Type == OriginType.User && origin.User.UserRoleHd == Core.Domain.Model.Users.Helpdesk.UserRoleHd.EndUser) {
                // Status is checked first, so the visibility service is queried only for published
                // articles; an end user asking about an unpublished article gets a masked result
                // without any service call.
                if (presentable.Status != ArticleStatus.Published) {
                    isVisible = false;
                }
                else if (!_categoryVisibilityService.IsVisibleForArticles(presentable.Category.Id, origin.User.Id)) {
                    isVisible = false;
                }
            }

            return new Helpdesk.RestModels.Resources.Articles.ArticleSimple {
                Id = presentable.Id.ToString(),
                DisplayId = isVisible ? presentable.DisplayId : (int?)null,
                Title = isVisible ? presentable.Title : string.Empty,
                Deleted = presentable.Deleted,
                Status = presentable.Status
            };
        }
    }
}
