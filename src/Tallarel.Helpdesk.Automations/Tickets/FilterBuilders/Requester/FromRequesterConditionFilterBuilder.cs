/*
 * Builds an expression predicate over a generic target from a requester condition, reading the
 * user id once and returning one lambda per operator; an operator outside the four handled throws
 * ArgumentOutOfRangeException when the filter is built.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Requester
{
    internal class FromRequesterConditionFilterBuilder : AFilterBuilder<RequesterCondition>
    {
        /// <summary>
        /// Compares a ticket's requester with the condition's user; a ticket with no requester is
        /// not that user. Targets that are not tickets never match.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(RequesterCondition condition)
        {
            // Null when the condition has no user; the Id comparisons below are then made against
            // null.
            var userId = condition.Argument?.Id;
            switch (condition.Operator)
            {
                case FullOperatorIs.Is:
                    return t => t is Ticket && (t as Ticket).Requester != null && (t as Ticket).Requester.Id == userId;
                case FullOperatorIs.IsNot:
                    // With condition user U, a ticket whose requester is V, or that has none,
                    // matches; a ticket whose requester is U does not.
                    return t => t is Ticket && ((t as Ticket).Requester == null || (t as Ticket).Requester.Id != userId);
                case FullOperatorIs.IsSet:
                    return t => t is Ticket && (t as Ticket).Requester != null;
                case FullOperatorIs.IsNotSet:
                    return t => t is Ticket && (t as Ticket).Requester == null;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
