/*
 * Presents a ticket event type filter as a plain REST filter. Its value is the event type in text
 * form, and it has no label.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Filter = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    public class TicketEventTheEventFilterPresenter : AUserFilterPresenter<Filter, TicketEventTheEventFilter>
    {
        public TicketEventTheEventFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        protected override string GetLabel(TicketEventTheEventFilter filter)
        {
            // No label is produced for event type filters.
            return null;
        }

        protected override string GetValue(TicketEventTheEventFilter filter)
        {
            // The value is whatever EventType.ToString returns.
            return filter.EventType.ToString();
        }
    }
}
