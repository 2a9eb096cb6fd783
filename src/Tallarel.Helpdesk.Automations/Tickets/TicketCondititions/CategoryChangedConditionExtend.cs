/*
 * Turns a CategoryChangedCondition into a predicate over ticket events. The Changed operators test
 * for a TicketCategoryChangedEvent and compare its old or new category id. The Is operators look
 * at the ticket's current category on any TicketEvent. The default variants compare with the
 * repository's Default category.
 */
using System;
using Tallarel.Helpdesk.Automations.Base;
using Tallarel.Helpdesk.CategoriesAndPriorities;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class CategoryChangedConditionExtend : IConditionExtend
    {
        private readonly ICategoryRepository _categoryRepository;

        public CategoryChangedConditionExtend(ICategoryRepository categoryRepository)
        {
            _categoryRepository = categoryRepository;
        }

        /// <summary>
        /// The cast throws InvalidCastException for any other condition type. The lambdas capture
        /// the condition object, so Argument is read each time the predicate runs, not when it is
        /// built.
        /// </summary>
        public Func<T, bool> Filter<T>(IExtendedCondition extendedCondition)
        {
            var condition = (CategoryChangedCondition)extendedCondition;
            switch (condition.Operator)
            {
                case FullChangedWithDefaultOperator.Changed:
                    return (T t) => t is TicketCategoryChangedEvent;
                // Unlike the other operators, this one is true for any target that is not a
                // category-change event, including targets that are not events at all.
                case FullChangedWithDefaultOperator.NotChanged:
                    return (T t) => !(t is TicketCategoryChangedEvent);
                // Example: with Argument X, an event whose NewCategoryId is X passes; under
                // ChangedToOtherThan the same event would fail, and a non-category event fails
                // both.
                case FullChangedWithDefaultOperator.ChangedTo:
                    return (T t) => t is TicketCategoryChangedEvent && (t as TicketCategoryChangedEvent).NewCategoryId == condition.Argument;
                case FullChangedWithDefaultOperator.ChangedToOtherThan:
                    return (T t) => t is TicketCategoryChangedEvent && (t as TicketCategoryChangedEvent).NewCategoryId != condition.Argument;
                case FullChangedWithDefaultOperator.ChangedFrom:
                    return (T t) => t is TicketCategoryChangedEvent && (t as TicketCategoryChangedEvent).OldCategoryId == condition.Argument;
                case FullChangedWithDefaultOperator.ChangedFromOtherThan:
                    return (T t) => t is TicketCategoryChangedEvent && (t as TicketCategoryChangedEvent).OldCategoryId != condition.Argument;
                // Default is read from the repository inside the predicate, each time it runs, so
                // a later change of default category affects predicates already built.
                case FullChangedWithDefaultOperator.ChangedToDefault:
                    return (T t) => t is TicketCategoryChangedEvent && (t as TicketCategoryChangedEvent).NewCategoryId == _categoryRepository.Default.Id;
                case FullChangedWithDefaultOperator.ChangedToOtherThanDefault:
                    return (T t) => t is TicketCategoryChangedEvent && (t as TicketCategoryChangedEvent).NewCategoryId != _categoryRepository.Default.Id;
                case FullChangedWithDefaultOperator.Is:
                    return (T t) => t is TicketEvent && (t as TicketEvent).Ticket.Category.Id == condition.Argument;
                case FullChangedWithDefaultOperator.IsNot:
                    return (T t) => t is TicketEvent && (t as TicketEvent).Ticket.Category.Id != condition.Argument;
                case FullChangedWithDefaultOperator.IsDefault:
                    return (T t) => t is TicketEvent && (t as TicketEvent).Ticket.Category.Id == _categoryRepository.Default.Id;
                case FullChangedWithDefaultOperator.IsNotDefault:
                    return (T t) => t is TicketEvent && (t as TicketEvent).Ticket.Category.Id != _categoryRepository.Default.Id;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
