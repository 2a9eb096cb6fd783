/*
 * Builds a LINQ expression that selects tickets by their approval decision result. With contains
 * true it keeps tickets whose result is among the requested filter values; with contains false it
 * keeps the tickets whose result is not among them. The None filter value stands for a ticket with
 * no decision, so it is matched through null checks rather than through an entity value.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketFilters
{
    public class ApprovalDecisionFilter : IFilter<Ticket>
    {
        private readonly bool _contains;
        /// <summary>
        /// These are the requested filter values, where None means no decision is recorded. An
        /// empty array falls through to the multi-value branch, where contains matches no ticket
        /// and not-contains matches every ticket.
        /// </summary>
        private readonly ApprovalResultTypeFilter[] _approvalResultType;

        public ApprovalDecisionFilter(ApprovalResultTypeFilter[] approvalResultType, bool contains = true)
        {
            _approvalResultType = approvalResultType;
            _contains = contains;
        }
        
        public Expression<Func<Ticket, bool>> Filter
        {
            get
            {
                // A single value gets a direct comparison with no array lookup. For example, one
                // non-None value with contains false keeps tickets with no decision as well as
                // tickets with any other result.
                if (_approvalResultType.Length == 1)
                {
                    var type = _approvalResultType[0];
                    if (_contains)
                    {
                        if (type == ApprovalResultTypeFilter.None)
                            return ticket => ticket.ApprovalDecisionResult == null;
                        var entityFilter = type.ToEntity();
                        return ticket => ticket.ApprovalDecisionResult != null && ticket.ApprovalDecisionResult == entityFilter;
                    }

                    if (type == ApprovalResultTypeFilter.None)
                        return ticket => ticket.ApprovalDecisionResult != null;
                    var notEntityFilter = type.ToEntity();
                    return ticket => ticket.ApprovalDecisionResult == null || ticket.ApprovalDecisionResult != notEntityFilter;
                }

                // None has no entity value, so it is dropped here and handled by the null
                // checks below.
                var entityFilters = _approvalResultType.Where(s => s != ApprovalResultTypeFilter.None).Select(s => (ApprovalResultType?)s.ToEntity()).ToArray();
                if (_contains)
                {
                    // When None is requested alongside other values, a ticket matches if it has no
                    // decision or if its result is one of the other values.
                    if (_approvalResultType.Contains(ApprovalResultTypeFilter.None))
                        return ticket => ticket.ApprovalDecisionResult == null || (ticket.ApprovalDecisionResult != null && entityFilters.Contains(ticket.ApprovalDecisionResult));
                    return ticket => ticket.ApprovalDecisionResult != null && entityFilters.Contains(ticket.ApprovalDecisionResult);
                }

                if (_approvalResultType.Contains(ApprovalResultTypeFilter.None))
                    return ticket => ticket.ApprovalDecisionResult != null && !entityFilters.Contains(ticket.ApprovalDecisionResult);
                // Null is never in entityFilters, so tickets with no decision pass this exclusion.
                // They are dropped only when None was among the requested values.
                return ticket => !entityFilters.Contains(ticket.ApprovalDecisionResult);
            }
        }
    }
}
