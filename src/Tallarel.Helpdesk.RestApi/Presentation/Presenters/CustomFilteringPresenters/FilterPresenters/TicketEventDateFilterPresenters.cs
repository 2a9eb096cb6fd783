/*
 * Presents a ticket event date filter as a plain REST filter. Its value is the date filter type in
 * text form, and it has no label.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Filter = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    public class TicketEventDateFilterPresenters : AUserFilterPresenter<Filter, TicketEventDateFilter>
    {
        public TicketEventDateFilterPresenters(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        protected override string GetLabel(TicketEventDateFilter filter)
        {
            // No label is produced for event date filters.
            return null;
        }

        protected override string GetValue(TicketEventDateFilter filter)
        {
            // The value is whatever DateFilterType.ToString returns.
            return filter.DateFilterType.ToString();
        }
    }
}
