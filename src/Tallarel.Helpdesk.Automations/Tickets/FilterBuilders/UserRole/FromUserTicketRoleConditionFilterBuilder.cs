/*
 * Builds an expression predicate over ticket events from a user-ticket-role condition by comparing
 * the Id of the event's User with the Id of its ticket's Requester or Assignee. The condition's
 * role is reduced to one flag before the switch, and guarded case labels pick the requester
 * lambdas when that flag is set.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.UserRole
{
    internal class FromUserTicketRoleConditionFilterBuilder : AFilterBuilder<UserTicketRoleCondition>
    {
        /// <summary>
        /// Tests whether the user who made a ticket's change is its requester or its assignee; an
        /// event that no user made matches neither operator, and targets that are not events never
        /// match.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(UserTicketRoleCondition condition)
        {
            // Any role other than Requester leaves this false, which sends both operators to the
            // assignee cases.
            var isRequester = condition.Argument == UserTicketRole.Requester;
            switch (condition.Operator)
            {
                // For each operator, the guarded case comes before the unguarded one, so the
                // requester lambda is chosen when the flag is set. With event user U and ticket
                // requester U, IsTicketRole matches and IsNotTicketRole does not.
                case OperatorIsTicketRole.IsTicketRole when isRequester:
                    return t => t is TicketEvent && (t as TicketEvent).User != null && (t as TicketEvent).Ticket.Requester != null
                                && (t as TicketEvent).Ticket.Requester.Id == (t as TicketEvent).User.Id;
                case OperatorIsTicketRole.IsNotTicketRole when isRequester:
                    return t => t is TicketEvent && (t as TicketEvent).User != null && !((t as TicketEvent).Ticket.Requester != null
                                && (t as TicketEvent).Ticket.Requester.Id == (t as TicketEvent).User.Id);
                case OperatorIsTicketRole.IsTicketRole:
                    return t => t is TicketEvent && (t as TicketEvent).User != null && (t as TicketEvent).Ticket.Assignee != null
                                && (t as TicketEvent).Ticket.Assignee.Id == (t as TicketEvent).User.Id;
                case OperatorIsTicketRole.IsNotTicketRole:
                    // For a ticket with no assignee the inner test is false, so any event that has
                    // a user matches here.
                    return t => t is TicketEvent && (t as TicketEvent).User != null && !((t as TicketEvent).Ticket.Assignee != null
                                && (t as TicketEvent).Ticket.Assignee.Id == (t as TicketEvent).User.Id);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
