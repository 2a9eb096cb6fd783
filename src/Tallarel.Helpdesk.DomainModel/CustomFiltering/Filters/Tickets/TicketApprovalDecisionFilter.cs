/*
 * A ticket filter on the approval decision. It keeps the filter enum rather than
 * ApprovalResultType, so None can be expressed, and ToEntity in ApprovalResultTypeFilterExtensions
 * converts it to the stored value.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets
{
    public class TicketApprovalDecisionFilter : Filter
    {
        public TicketApprovalDecisionFilter(ApprovalResultTypeFilter approvalResultType)
        {
            ApprovalResultType = approvalResultType;
        }
        protected TicketApprovalDecisionFilter()
        {
        }
        public override FilterType FilterType => new FilterType(TicketFilterType.ApprovalDecision);

        public ApprovalResultTypeFilter ApprovalResultType { get; protected set; }
    }
}
