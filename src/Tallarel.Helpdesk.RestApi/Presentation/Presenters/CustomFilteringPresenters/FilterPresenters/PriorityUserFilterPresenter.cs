/*
 * Presents a ticket priority filter. The value is the priority's id as text and the label is the
 * priority's name.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Filter = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    internal class PriorityUserFilterPresenter : AUserFilterPresenter<Filter, TicketPriorityFilter>
    {
        public PriorityUserFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        protected override string GetLabel(TicketPriorityFilter filter)
        {
            // Priority is assumed non-null here and in GetValue.
            return filter.Priority.Name;
        }

        protected override string GetValue(TicketPriorityFilter filter)
        {
            // The id is converted to a string because Value is text.
            return filter.Priority.Id.ToString();
        }
    }
}
