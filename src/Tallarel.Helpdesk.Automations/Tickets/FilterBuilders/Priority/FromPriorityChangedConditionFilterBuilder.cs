/*
 * Turns a priority-change condition into an expression filter, one lambda per operator. The change
 * operators match only priority-change events and read the old or new priority of the event; the
 * Is operators read the priority stored on a ticket, or on the ticket an event belongs to.
 * Priorities are compared by Id, by their Default flag, or by Order against the condition's
 * priority.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Priority
{
    internal class FromPriorityChangedConditionFilterBuilder : AFilterBuilder<PriorityChangedCondition>
    {
        /// <summary>
        /// The change operators match priority-change events only; the Is operators test the
        /// current priority of a ticket, or of an event's ticket. A lower Order ranks higher.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(PriorityChangedCondition condition)
        {
            // Both values are null when the condition carries no priority; they are captured into
            // the lambdas at build time.
            var priorityId = condition.Argument?.Id;
            // With order null, every lifted comparison against it is false in C#, so the ordering
            // operators then match no target.
            var order = condition.Argument?.Order;
            switch (condition.Operator)
            {
                case FullChangedWithDefaultAndComparisionOperator.Changed:
                    return t => t is TicketPriorityChangedEvent;
                case FullChangedWithDefaultAndComparisionOperator.NotChanged:
                    // Matches every target that is not a priority-change event, tickets included.
                    return t => !(t is TicketPriorityChangedEvent);
                case FullChangedWithDefaultAndComparisionOperator.ChangedTo:
                    return t => t is TicketPriorityChangedEvent && (t as TicketEvent).NewPriority.Id == priorityId;
                case FullChangedWithDefaultAndComparisionOperator.ChangedToOtherThan:
                    // ChangedTo and ChangedToOtherThan split priority-change events by the new
                    // priority's Id; the From pair does the same with the old priority.
                    return t => t is TicketPriorityChangedEvent && (t as TicketEvent).NewPriority.Id != priorityId;
                case FullChangedWithDefaultAndComparisionOperator.ChangedFrom:
                    return t => t is TicketPriorityChangedEvent && (t as TicketEvent).OldPriority.Id == priorityId;
                case FullChangedWithDefaultAndComparisionOperator.ChangedFromOtherThan:
                    return t => t is TicketPriorityChangedEvent && (t as TicketEvent).OldPriority.Id != priorityId;
                case FullChangedWithDefaultAndComparisionOperator.ChangedToDefault:
                    // The default tests look only at the new priority's Default flag.
                    return t => t is TicketPriorityChangedEvent && (t as TicketEvent).NewPriority.Default;
                case FullChangedWithDefaultAndComparisionOperator.ChangedToOtherThanDefault:
                    return t => t is TicketPriorityChangedEvent && !(t as TicketEvent).NewPriority.Default;
                case FullChangedWithDefaultAndComparisionOperator.ChangedToHigherThan:
                    // Example: condition priority with Order 2 and an event changing to Order 1: 1
                    // < 2, so ChangedToHigherThan and ChangedToHigherThanOrEqualTo pass while both
                    // lower-than tests fail.
                    return t => t is TicketPriorityChangedEvent && (t as TicketEvent).NewPriority.Order < order;
                case FullChangedWithDefaultAndComparisionOperator.ChangedToLowerThan:
                    return t => t is TicketPriorityChangedEvent && (t as TicketEvent).NewPriority.Order > order;
                case FullChangedWithDefaultAndComparisionOperator.ChangedToHigherThanOrEqualTo:
                    // At equal Order both or-equal operators pass, since 2 <= 2 and 2 >= 2 both
                    // hold.
                    return t => t is TicketPriorityChangedEvent && (t as TicketEvent).NewPriority.Order <= order;
                case FullChangedWithDefaultAndComparisionOperator.ChangedToLowerThanOrEqualTo:
                    return t => t is TicketPriorityChangedEvent && (t as TicketEvent).NewPriority.Order >= order;
                case FullChangedWithDefaultAndComparisionOperator.Is:
                    // An event target is judged by its ticket's current priority, not by the
                    // event's NewPriority.
                    return t => (t is Ticket && (t as Ticket).Priority.Id == priorityId)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Priority.Id == priorityId);
                case FullChangedWithDefaultAndComparisionOperator.IsNot:
                    // For tickets and events IsNot is the complement of Is; targets of other types
                    // match neither.
                    return t => (t is Ticket && (t as Ticket).Priority.Id != priorityId)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Priority.Id != priorityId);
                case FullChangedWithDefaultAndComparisionOperator.IsDefault:
                    return t => (t is Ticket && (t as Ticket).Priority.Default)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Priority.Default);
                case FullChangedWithDefaultAndComparisionOperator.IsNotDefault:
                    return t => (t is Ticket && !(t as Ticket).Priority.Default)
                                || (t is TicketEvent && !(t as TicketEvent).Ticket.Priority.Default);
                // Same Order rule as the change operators: with Order 2 in the condition, a ticket
                // at Order 3 passes IsLowerThan and IsLowerThanOrEqualTo only.
                case FullChangedWithDefaultAndComparisionOperator.IsHigherThan:
                    return t => (t is Ticket && (t as Ticket).Priority.Order < order)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Priority.Order < order);
                case FullChangedWithDefaultAndComparisionOperator.IsLowerThan:
                    return t => (t is Ticket && (t as Ticket).Priority.Order > order)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Priority.Order > order);
                case FullChangedWithDefaultAndComparisionOperator.IsHigherThanOrEqualTo:
                    return t => (t is Ticket && (t as Ticket).Priority.Order <= order)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Priority.Order <= order);
                case FullChangedWithDefaultAndComparisionOperator.IsLowerThanOrEqualTo:
                    return t => (t is Ticket && (t as Ticket).Priority.Order >= order)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Priority.Order >= order);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
