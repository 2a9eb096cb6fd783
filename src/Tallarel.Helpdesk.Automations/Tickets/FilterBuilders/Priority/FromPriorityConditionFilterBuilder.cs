/*
 * Turns a priority condition into a ticket-only expression filter: each operator checks that the
 * target is a Ticket before reading its Priority, then compares Id, Default flag or Order with the
 * condition's priority.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Priority
{
    internal class FromPriorityConditionFilterBuilder : AFilterBuilder<PriorityCondition>
    {
        /// <summary>
        /// Compares a ticket's priority with the condition's; a lower Order ranks higher. Targets
        /// that are not tickets never match.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(PriorityCondition condition)
        {
            var priorityId = condition.Argument?.Id;
            // Null when the condition has no priority; lifted comparisons with a null order are
            // false, so the four ordering operators then match nothing.
            var order = condition.Argument?.Order;
            switch (condition.Operator)
            {
                case ComparisionOperator.Is:
                    return t => t is Ticket && (t as Ticket).Priority.Id == priorityId;
                case ComparisionOperator.IsNot:
                    // IsNot is the complement of Is for tickets; other targets match neither.
                    return t => t is Ticket && (t as Ticket).Priority.Id != priorityId;
                case ComparisionOperator.IsDefault:
                    return t => t is Ticket && (t as Ticket).Priority.Default;
                case ComparisionOperator.IsNotDefault:
                    return t => t is Ticket && !(t as Ticket).Priority.Default;
                case ComparisionOperator.IsHigherThan:
                    // Example: with Order 2 in the condition, a ticket at Order 1 passes
                    // IsHigherThan and IsHigherThanOrEqualTo, and one at Order 2 passes only the
                    // two or-equal operators.
                    return t => t is Ticket && (t as Ticket).Priority.Order < order;
                case ComparisionOperator.IsLowerThan:
                    return t => t is Ticket && (t as Ticket).Priority.Order > order;
                case ComparisionOperator.IsHigherThanOrEqualTo:
                    return t => t is Ticket && (t as Ticket).Priority.Order <= order;
                case ComparisionOperator.IsLowerThanOrEqualTo:
                    return t => t is Ticket && (t as Ticket).Priority.Order >= order;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
