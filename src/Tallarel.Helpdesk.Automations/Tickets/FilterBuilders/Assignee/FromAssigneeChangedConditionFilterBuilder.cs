/*
 * Turns an assignee-change condition into an expression filter over automation targets, one lambda
 * per operator. The change operators read the old or new assignee of an assignee-change event and
 * reject every other target, except NotChanged, which matches exactly those others. Is, IsNot,
 * IsSet and IsNotSet read the assignee on a ticket, or on the ticket an event points to. Each
 * branch type-tests the target before its as-cast, and the && short-circuit keeps a null cast from
 * being dereferenced.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Assignee
{
    internal class FromAssigneeChangedConditionFilterBuilder : AFilterBuilder<AssigneeChangedCondition>
    {
        /// <summary>
        /// The change operators match assignee-change events only, by the old or new assignee (none
        /// counts as other than the user); Is, IsNot, IsSet and IsNotSet test the current assignee
        /// of a ticket, or of an event's ticket.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(AssigneeChangedCondition condition)
        {
            // Captured into each lambda when the filter is built; null when the condition has no
            // user, so the Id comparisons then test against null.
            var userId = condition.Argument?.Id;
            switch (condition.Operator)
            {
                case FullChangedWithSetOperator.Changed:
                    return t => t is TicketAssigneeChangedEvent;
                case FullChangedWithSetOperator.NotChanged:
                    // Matches every target that is not an assignee-change event, tickets and other
                    // event kinds included.
                    return t => !(t is TicketAssigneeChangedEvent);
                case FullChangedWithSetOperator.ChangedTo:
                    return t => t is TicketAssigneeChangedEvent && (t as TicketEvent).NewAssignee != null && (t as TicketEvent).NewAssignee.Id == userId;
                case FullChangedWithSetOperator.ChangedToOtherThan:
                    // Example: an event moving the ticket from user 5 to nobody, with user 7 in
                    // the condition, fails ChangedTo but passes ChangedToOtherThan and
                    // ChangedToNotSet.
                    return t => t is TicketAssigneeChangedEvent && ((t as TicketEvent).NewAssignee == null || (t as TicketEvent).NewAssignee.Id != userId);
                case FullChangedWithSetOperator.ChangedFrom:
                    return t => t is TicketAssigneeChangedEvent && (t as TicketEvent).OldAssignee != null && (t as TicketEvent).OldAssignee.Id == userId;
                case FullChangedWithSetOperator.ChangedFromOtherThan:
                    return t => t is TicketAssigneeChangedEvent && ((t as TicketEvent).OldAssignee == null || (t as TicketEvent).OldAssignee.Id != userId);
                case FullChangedWithSetOperator.ChangedToSet:
                    return t => t is TicketAssigneeChangedEvent && (t as TicketEvent).NewAssignee != null;
                case FullChangedWithSetOperator.ChangedToNotSet:
                    return t => t is TicketAssigneeChangedEvent && (t as TicketEvent).NewAssignee == null;
                case FullChangedWithSetOperator.Is:
                    // For an event target the ticket's current assignee is compared, not the
                    // event's NewAssignee.
                    return t => (t is Ticket && (t as Ticket).Assignee != null && (t as Ticket).Assignee.Id == userId)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Assignee != null && (t as TicketEvent).Ticket.Assignee.Id == userId);
                case FullChangedWithSetOperator.IsNot:
                    // For tickets and events IsNot is the exact complement of Is; a target of any
                    // other type matches neither.
                    return t => (t is Ticket && ((t as Ticket).Assignee == null || (t as Ticket).Assignee.Id != userId))
                                || (t is TicketEvent && ((t as TicketEvent).Ticket.Assignee == null || (t as TicketEvent).Ticket.Assignee.Id != userId));
                case FullChangedWithSetOperator.IsSet:
                    return t => (t is Ticket && (t as Ticket).Assignee != null)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Assignee != null);
                case FullChangedWithSetOperator.IsNotSet:
                    return t => (t is Ticket && (t as Ticket).Assignee == null)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Assignee == null);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
