/*
 * Presents a ticket date filter as a plain REST filter. Its value is the date filter type in text
 * form, and it has no label.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Filter = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    internal class DateUserFilterPresenter : AUserFilterPresenter<Filter, TicketDateFilter>
    {
        public DateUserFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        protected override string GetLabel(TicketDateFilter filter)
        {
            // No label is produced for date filters.
            return null;
        }

        protected override string GetValue(TicketDateFilter filter)
        {
            // The value is whatever DateFilterType.ToString returns.
            return filter.DateFilterType.ToString();
        }
    }
}
