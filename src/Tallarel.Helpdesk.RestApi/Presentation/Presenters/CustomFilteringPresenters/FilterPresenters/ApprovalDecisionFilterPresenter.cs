/*
 * Presents a ticket approval decision filter as a plain REST filter. Its value is the text form of
 * the approval result type, and it has no label.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Filter = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters.FilterPresenters
{
    internal class ApprovalDecisionFilterPresenter : AUserFilterPresenter<Filter, TicketApprovalDecisionFilter>
    {
        public ApprovalDecisionFilterPresenter(IPresenter<FilterType, string> filterTypePresenter)
            : base(filterTypePresenter)
        {
        }

        protected override string GetLabel(TicketApprovalDecisionFilter filter)
        {
            // No label is produced, so the client has only the value to show or match on.
            return null;
        }

        protected override string GetValue(TicketApprovalDecisionFilter filter)
        {
            // Whatever ApprovalResultType.ToString yields becomes the filter value sent to the
            // client.
            return filter.ApprovalResultType.ToString();
        }
    }
}
