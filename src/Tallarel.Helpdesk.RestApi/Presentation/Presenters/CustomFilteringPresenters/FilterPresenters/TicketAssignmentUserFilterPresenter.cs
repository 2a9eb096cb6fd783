/*
 * Presents a ticket assignment filter on whether the user is enabled, as a plain REST filter. The
 * flag becomes a fixed word in Value, and there is no label.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketAssignments;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Filter = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    internal class TicketAssignmentUserFilterPresenter : AUserFilterPresenter<Filter, TicketAssignmentEnabledUserFilter>
    {
        public TicketAssignmentUserFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        protected override string GetLabel(TicketAssignmentEnabledUserFilter filter)
        {
            // No label is produced for this filter.
            return null;
        }

        protected override string GetValue(TicketAssignmentEnabledUserFilter filter)
        {
            // Maps the flag to exactly "Enabled" or "Disabled", so clients must match these
            // literal strings.
            return filter.UserEnabled ? "Enabled" : "Disabled";
        }
    }
}
