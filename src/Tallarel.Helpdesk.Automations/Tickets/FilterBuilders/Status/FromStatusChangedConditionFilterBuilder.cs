/*
 * Builds an expression predicate over a generic target, a ticket or a ticket event, from a
 * status-changed condition. The status argument is read once and captured. The change operators
 * compare it with the event's OldStatus or NewStatus, and the Is operators compare it with the
 * Status of the ticket itself or of the event's Ticket. An unhandled operator throws when the
 * filter is built.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Status
{
    internal class FromStatusChangedConditionFilterBuilder : AFilterBuilder<StatusChangedCondition>
    {
        /// <summary>
        /// The change operators match status-change events only; Is and IsNot test the current
        /// status of a ticket, or of an event's ticket.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(StatusChangedCondition condition)
        {
            var status = condition.Argument;
            switch (condition.Operator)
            {
                case FullChangedWithIsOperator.Changed:
                    return t => t is TicketStatusChangedEvent;
                case FullChangedWithIsOperator.NotChanged:
                    // Matches tickets and events of every other kind, since only status-change
                    // events are excluded.
                    return t => !(t is TicketStatusChangedEvent);
                case FullChangedWithIsOperator.ChangedTo:
                    return t => t is TicketStatusChangedEvent && (t as TicketEvent).NewStatus == status;
                case FullChangedWithIsOperator.ChangedToOtherThan:
                    // The event-type test comes first, so a ticket or another kind of event never
                    // matches here, even when its status differs.
                    return t => t is TicketStatusChangedEvent && (t as TicketEvent).NewStatus != status;
                case FullChangedWithIsOperator.ChangedFrom:
                    return t => t is TicketStatusChangedEvent && (t as TicketEvent).OldStatus == status;
                case FullChangedWithIsOperator.ChangedFromOtherThan:
                    return t => t is TicketStatusChangedEvent && (t as TicketEvent).OldStatus != status;
                case FullChangedWithIsOperator.Is:
                    return t => (t is Ticket && (t as Ticket).Status == status)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Status == status);
                case FullChangedWithIsOperator.IsNot:
                    // Unlike the change operators, this matches both tickets and events of any
                    // kind whose ticket's status differs.
                    return t => (t is Ticket && (t as Ticket).Status != status)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Status != status);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
