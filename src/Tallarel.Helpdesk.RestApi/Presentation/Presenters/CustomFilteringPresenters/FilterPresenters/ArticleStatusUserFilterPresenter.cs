/*
 * Presents an article status filter as a plain REST filter. Its value is the status in text form,
 * and it has no label.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Articles;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Filter = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    internal class ArticleStatusUserFilterPresenter : AUserFilterPresenter<Filter, ArticleStatusFilter>
    {
        public ArticleStatusUserFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        protected override string GetLabel(ArticleStatusFilter filter)
        {
            // No display label is produced; the status text in Value is all the client gets.
            return null;
        }

        protected override string GetValue(ArticleStatusFilter filter)
        {
            // The value is whatever ArticleStatus.ToString returns.
            return filter.ArticleStatus.ToString();
        }
    }
}
