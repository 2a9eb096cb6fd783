/*
 * Presents a ticket assignment status filter as a plain REST filter. Its active flag becomes a
 * fixed word in Value, and there is no label.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketAssignments;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Filter = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    internal class TicketAssignmentStatusUserFilterPresenter : AUserFilterPresenter<Filter, TicketAssignmentStatusFilter>
    {
        public TicketAssignmentStatusUserFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        protected override string GetLabel(TicketAssignmentStatusFilter filter)
        {
            // No label is produced for this filter.
            return null;
        }

        protected override string GetValue(TicketAssignmentStatusFilter filter)
        {
            // Maps the flag to exactly "Active" or "Inactive", the same words the automation
            // status presenter uses.
            return filter.IsActiveTicketAssignment ? "Active" : "Inactive";
        }
    }
}
