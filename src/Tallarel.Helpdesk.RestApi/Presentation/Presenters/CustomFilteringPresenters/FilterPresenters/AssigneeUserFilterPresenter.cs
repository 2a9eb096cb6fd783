/*
 * Presents a ticket assignee filter. The value is the assignee's id, and the label is the best
 * available name for the assignee.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Filter = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    internal class AssigneeUserFilterPresenter : AUserFilterPresenter<Filter, TicketAssigneeFilter>
    {
        public AssigneeUserFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        protected override string GetLabel(TicketAssigneeFilter filter)
        {
            var assignee = filter.Assignee;
            // FullName is preferred, then UserName, then an empty string, and whitespace-only
            // names count as missing. For example, FullName "  " and UserName "agent1" give
            // "agent1", and if both are blank the result is "" rather than null.
            return string.IsNullOrWhiteSpace(assignee.FullName) ? string.IsNullOrWhiteSpace(assignee.UserName) ? string.Empty : assignee.UserName : assignee.FullName;
        }

        protected override string GetValue(TicketAssigneeFilter filter)
        {
            // Assignee is assumed non-null here and in GetLabel.
            return filter.Assignee.Id.ToString();
        }
    }
}
