/*
 * Turns a category-change condition into an expression filter, one lambda per operator. The change
 * operators match only category-change events and read their OldCategory and NewCategory; the Is
 * operators read the category stored on a ticket, or on the ticket an event belongs to. The
 * default operators test a category's Default flag rather than its Id.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Category
{
    internal class FromCategoryChangedConditionFilterBuilder : AFilterBuilder<CategoryChangedCondition>
    {
        /// <summary>
        /// The change operators match category-change events only; the Is operators test the
        /// current category of a ticket, or of an event's ticket.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(CategoryChangedCondition condition)
        {
            // Null when the condition has no category; captured into each lambda when it is built.
            var categoryId = condition.Argument?.Id;
            switch (condition.Operator)
            {
                case FullChangedWithDefaultOperator.Changed:
                    return t => t is TicketCategoryChangedEvent;
                case FullChangedWithDefaultOperator.NotChanged:
                    // Matches every target other than a category-change event, tickets included.
                    return t => !(t is TicketCategoryChangedEvent);
                case FullChangedWithDefaultOperator.ChangedTo:
                    return t => t is TicketCategoryChangedEvent && (t as TicketEvent).NewCategory.Id == categoryId;
                case FullChangedWithDefaultOperator.ChangedToOtherThan:
                    // Example: an event from category 3 to 4 with 4 in the condition passes
                    // ChangedTo and ChangedFromOtherThan, and fails ChangedToOtherThan and
                    // ChangedFrom.
                    return t => t is TicketCategoryChangedEvent && (t as TicketEvent).NewCategory.Id != categoryId;
                case FullChangedWithDefaultOperator.ChangedFrom:
                    return t => t is TicketCategoryChangedEvent && (t as TicketEvent).OldCategory.Id == categoryId;
                case FullChangedWithDefaultOperator.ChangedFromOtherThan:
                    return t => t is TicketCategoryChangedEvent && (t as TicketEvent).OldCategory.Id != categoryId;
                case FullChangedWithDefaultOperator.ChangedToDefault:
                    // ChangedToDefault and ChangedToOtherThanDefault split category-change events
                    // by the new category's Default flag; the old category is not read.
                    return t => t is TicketCategoryChangedEvent && (t as TicketEvent).NewCategory.Default;
                case FullChangedWithDefaultOperator.ChangedToOtherThanDefault:
                    return t => t is TicketCategoryChangedEvent && !(t as TicketEvent).NewCategory.Default;
                case FullChangedWithDefaultOperator.Is:
                    // An event target is judged by its ticket's current category rather than the
                    // event's NewCategory.
                    return t => (t is Ticket && (t as Ticket).Category.Id == categoryId)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Category.Id == categoryId);
                case FullChangedWithDefaultOperator.IsNot:
                    return t => (t is Ticket && (t as Ticket).Category.Id != categoryId)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Category.Id != categoryId);
                // For tickets and events, IsNotDefault is the complement of IsDefault; other
                // targets match neither.
                case FullChangedWithDefaultOperator.IsDefault:
                    return t => (t is Ticket && (t as Ticket).Category.Default)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Category.Default);
                case FullChangedWithDefaultOperator.IsNotDefault:
                    return t => (t is Ticket && !(t as Ticket).Category.Default)
                                || (t is TicketEvent && !(t as TicketEvent).Ticket.Category.Default);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
