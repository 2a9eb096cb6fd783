/*
 * Presents a ticket status filter as a plain REST filter. Its value is the status in text form,
 * and it has no label.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Filter = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    internal class StatusUserFilterPresenter : AUserFilterPresenter<Filter, TicketStatusFilter>
    {
        public StatusUserFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        protected override string GetLabel(TicketStatusFilter filter)
        {
            // No label is produced for status filters.
            return null;
        }

        protected override string GetValue(TicketStatusFilter filter)
        {
            // The value is whatever TicketStatus.ToString returns.
            return filter.TicketStatus.ToString();
        }
    }
}
