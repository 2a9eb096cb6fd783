/*
 * Turns one stored Filter into an expression over Ticket, with the case chosen by the filter
 * type's TicketFilterType value. Date filters go to a private overload that compares each ticket's
 * creation date with a cutoff. A missing type, or one that no case handles, throws
 * ArgumentOutOfRangeException.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets.Filters.TicketFilters;

namespace Tallarel.HelpDesk.App.Service.Automation
{
    public class TicketFilterQueryFactory : ITicketFilterQueryFactory
    {
        public Expression<Func<Ticket, bool>> GetFilterFunc(Filter filter)
        {
            var filterType = filter.FilterType.TicketFilterType;
            if (filterType != null)
            {
                switch (filterType.Value)
                {
                    case TicketFilterType.Status:
                        // The cast sits inside the expression tree on the captured filter, so it
                        // is not run here; a filter of the wrong class fails only when the
                        // expression is compiled or translated.
                        return t => t.Status == ((TicketStatusFilter) filter).TicketStatus;
                    case TicketFilterType.ApprovalDecision:
                        // This cast runs immediately, unlike the ones inside lambdas, so a
                        // mismatched filter throws InvalidCastException here.
                        var approvalResultType = ((TicketApprovalDecisionFilter)(object) filter).ApprovalResultType;
                        // None is not mapped through ToEntity; it selects tickets that have no
                        // decision result at all.
                        if (approvalResultType == ApprovalResultTypeFilter.None)
                        {
                            return t => t.ApprovalDecisionResult == null;
                        }
                        // Converted once outside the lambda, so the expression captures a ready
                        // value instead of calling ToEntity for each ticket.
                        var entity = approvalResultType.ToEntity();
                        return t => t.ApprovalDecisionResult != null && t.ApprovalDecisionResult == entity;
                    case TicketFilterType.Category:
                        return t => t.Category.Id == ((TicketCategoryFilter) filter).Category.Id;
                    case TicketFilterType.Priority:
                        return t => t.Priority.Id == ((TicketPriorityFilter) filter).Priority.Id;
                    case TicketFilterType.Assignee:
                        return t => t.Assignee.Id == ((TicketAssigneeFilter) filter).Assignee.Id;
                    case TicketFilterType.Date:
                        // Casting to TicketDateFilter makes overload resolution pick the private
                        // method below, so this is not a recursive call.
                        return GetFilterFunc((TicketDateFilter) (object) filter);
                }
            }

            // Reached when TicketFilterType is null or its value matches none of the cases.
            throw new ArgumentOutOfRangeException();
        }

        private Expression<Func<Ticket, bool>> GetFilterFunc(TicketDateFilter filter)
        {
            // The cutoff is computed when the expression is built, so a cached expression keeps
            // the cutoff from its build time rather than moving forward.
            var sinceDate = filter.DateFilterType.GetSinceDate();
            return t => t.CreationDate >= sinceDate;
        }
    }
}
