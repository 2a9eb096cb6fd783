/*
 * Presents an article category filter as a CategoryFilter. The value is the category id as text
 * and the label is the category name. Present also copies the name of the category's own label
 * when there is one.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Articles;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    internal class ArticleCategoryUserFilterPresenter : AUserFilterPresenter<CategoryFilter, ArticleCategoryFilter>
    {
        public ArticleCategoryUserFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        public override CategoryFilter Present(ArticleCategoryFilter presentable)
        {
            var result = base.Present(presentable);
            // Category itself is assumed non-null, and only its Label is checked. With no label,
            // CategoryLabel keeps its default.
            if (presentable.Category.Label != null)
            {
                result.CategoryLabel = presentable.Category.Label.Name;
            }

            return result;
        }

        protected override string GetLabel(ArticleCategoryFilter filter)
        {
            return filter.Category.Name;
        }

        protected override string GetValue(ArticleCategoryFilter filter)
        {
            // The id goes out as a string, because the base Filter carries Value as text.
            return filter.Category.Id.ToString();
        }
    }
}
