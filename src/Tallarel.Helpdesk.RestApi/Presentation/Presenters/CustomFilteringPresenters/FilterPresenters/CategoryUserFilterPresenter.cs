/*
 * Presents a ticket category filter as a CategoryFilter. The value is the category id as text and
 * the label is the category name. Present also copies the name of the category's label when there
 * is one.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    internal class CategoryUserFilterPresenter : AUserFilterPresenter<CategoryFilter, TicketCategoryFilter>
    {
        public CategoryUserFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        public override CategoryFilter Present(TicketCategoryFilter presentable)
        {
            var result = base.Present(presentable);
            // Category itself is assumed non-null, and only its Label is checked. When there is no
            // label, CategoryLabel keeps its default.
            if (presentable.Category.Label != null)
            {
                result.CategoryLabel = presentable.Category.Label.Name;
            }

            return result;
        }

        protected override string GetLabel(TicketCategoryFilter filter)
        {
            return filter.Category.Name;
        }

        protected override string GetValue(TicketCategoryFilter filter)
        {
            // The id is sent as a string in Value.
            return filter.Category.Id.ToString();
        }
    }
}
