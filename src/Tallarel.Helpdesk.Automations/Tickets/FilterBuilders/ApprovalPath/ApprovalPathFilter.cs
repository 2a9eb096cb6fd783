using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.ApprovalPath
{
    /// <summary>
    /// The approval path tests both approval path conditions share, on a ticket.
    /// </summary>
    internal static class ApprovalPathFilter
    {
        /// <summary>
        /// A ticket is on an approval path while it has a decision result, a pending one included;
        /// an approver is asked for a decision while the ticket is in approval and the approver's
        /// own result is pending. With no approver given, the approver tests match no ticket.
        /// </summary>
        public static Expression<Func<Ticket, bool>> Build(ApprovalPathOperator @operator, User approver)
        {
            var userId = approver?.Id;
            switch (@operator)
            {
                case ApprovalPathOperator.IsSet:
                    return t => t.ApprovalDecisionResult != null;
                case ApprovalPathOperator.IsNotSet:
                    return t => t.ApprovalDecisionResult == null;
                case ApprovalPathOperator.HasApprover:
                    return t => t.ApprovalDecisionResult != null && t.Approvers.Any(p => p.User != null && p.User.Id == userId);
                case ApprovalPathOperator.NeedsApproverDecisionFrom:
                    return t => t.Status == TicketStatus.InApproval && t.ApprovalDecisionResult != null
                                && t.Approvers.Any(p => p.User != null && p.User.Id == userId && p.Result == ApprovalResultType.Pending);
                case ApprovalPathOperator.IsPending:
                    return t => t.ApprovalDecisionResult == ApprovalResultType.Pending;
                case ApprovalPathOperator.IsAccepted:
                    return t => t.ApprovalDecisionResult == ApprovalResultType.Accepted;
                case ApprovalPathOperator.IsRejected:
                    return t => t.ApprovalDecisionResult == ApprovalResultType.Rejected;
                case ApprovalPathOperator.IsAcceptedOrRejected:
                    return t => t.ApprovalDecisionResult == ApprovalResultType.Accepted || t.ApprovalDecisionResult == ApprovalResultType.Rejected;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The ticket filter on a ticket target and, with eventsTicket, on the ticket of an event
        /// target; other targets never match.
        /// </summary>
        public static Expression<Func<TTarget, bool>> OnTarget<TTarget>(Expression<Func<Ticket, bool>> filter, bool eventsTicket)
        {
            var target = Expression.Parameter(typeof(TTarget), "t");
            Expression body = Expression.AndAlso(Expression.TypeIs(target, typeof(Ticket)),
                new TicketReplacer(filter, Expression.TypeAs(target, typeof(Ticket))).Visit(filter.Body));
            if (eventsTicket)
            {
                body = Expression.OrElse(body, Expression.AndAlso(Expression.TypeIs(target, typeof(TicketEvent)),
                    new TicketReplacer(filter, Expression.Property(Expression.TypeAs(target, typeof(TicketEvent)), nameof(TicketEvent.Ticket))).Visit(filter.Body)));
            }

            return Expression.Lambda<Func<TTarget, bool>>(body, target);
        }

        /// <summary>Puts the target's ticket where the filter reads its parameter.</summary>
        private class TicketReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression _parameter;
            private readonly Expression _ticket;

            public TicketReplacer(Expression<Func<Ticket, bool>> filter, Expression ticket)
            {
                _parameter = filter.Parameters[0];
                _ticket = ticket;
            }

            protected override Expression VisitParameter(ParameterExpression node) => node == _parameter ? _ticket : node;
        }
    }
}
