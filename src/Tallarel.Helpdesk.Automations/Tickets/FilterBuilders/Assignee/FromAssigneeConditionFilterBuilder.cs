/*
 * Turns an assignee condition into a ticket-only expression filter: each operator first tests that
 * the target is a Ticket and then reads its Assignee, with the null check ordered before any Id
 * access.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Assignee
{
    internal class FromAssigneeConditionFilterBuilder : AFilterBuilder<AssigneeCondition>
    {
        /// <summary>
        /// Compares a ticket's assignee with the condition's user; an unassigned ticket is not that
        /// user. Targets that are not tickets never match.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(AssigneeCondition condition)
        {
            // Null when the condition carries no user; it is captured into the lambda as built.
            var userId = condition.Argument?.Id;
            switch (condition.Operator)
            {
                case FullOperatorIs.Is:
                    return t => t is Ticket && (t as Ticket).Assignee != null && (t as Ticket).Assignee.Id == userId;
                case FullOperatorIs.IsNot:
                    // An unassigned ticket passes IsNot, so IsNot is the complement of Is for
                    // every ticket.
                    return t => t is Ticket && ((t as Ticket).Assignee == null || (t as Ticket).Assignee.Id != userId);
                case FullOperatorIs.IsSet:
                    return t => t is Ticket && (t as Ticket).Assignee != null;
                case FullOperatorIs.IsNotSet:
                    return t => t is Ticket && (t as Ticket).Assignee == null;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
