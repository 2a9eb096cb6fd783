/*
 * Builds an expression predicate over a generic target from a status condition. Each operator has
 * one lambda that compares the captured status with the Status of a ticket or of an event's
 * Ticket. A target of any other type never matches, and an unhandled operator throws
 * ArgumentOutOfRangeException when the filter is built.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Status
{
    internal class FromStatusConditionFilterBuilder : AFilterBuilder<StatusCondition>
    {
        /// <summary>
        /// Tests the current status of a ticket, or of an event's ticket.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(StatusCondition condition)
        {
            // Read once, so each returned expression captures the same value.
            var status = condition.Argument;
            switch (condition.Operator)
            {
                case OperatorIs.Is:
                    return t => (t is Ticket && (t as Ticket).Status == status)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Status == status);
                case OperatorIs.IsNot:
                    return t => (t is Ticket && (t as Ticket).Status != status)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Status != status);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
