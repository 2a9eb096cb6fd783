/*
 * Presents a ticket assignment category filter, where the category is optional. WithCategory is
 * always copied. The label, value and category label are filled only when a category is present,
 * and otherwise they come out null or default.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketAssignments;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using RestTicketAssignmentCategoryFilter = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.TicketAssignmentCategoryFilter;
using TicketAssignmentCategoryFilter = Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketAssignments.TicketAssignmentCategoryFilter;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    internal class TicketAssignmentCategoryUserFilterPresenter : AUserFilterPresenter<RestTicketAssignmentCategoryFilter, TicketAssignmentCategoryFilter>
    {
        public TicketAssignmentCategoryUserFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        public override RestTicketAssignmentCategoryFilter Present(TicketAssignmentCategoryFilter presentable)
        {
            var result = base.Present(presentable);
            result.WithCategory = presentable.WithCategory;
            // Both checks are needed because Category may be null here, unlike in the other
            // category presenters. CategoryLabel is set only when the category and its label both
            // exist.
            if (presentable.Category != null && presentable.Category.Label != null)
            {
                result.CategoryLabel = presentable.Category.Label.Name;
            }

            return result;
        }

        protected override string GetLabel(TicketAssignmentCategoryFilter filter)
        {
            // Returns null when no category is set.
            return filter.Category?.Name;
        }

        protected override string GetValue(TicketAssignmentCategoryFilter filter)
        {
            // The null-conditional covers the whole chain, so a missing category gives a null
            // value rather than an exception.
            return filter.Category?.Id.ToString();
        }
    }
}
