/*
 * Turns a CategoryCondition into a predicate over Ticket objects, comparing the ticket's category
 * id with the condition's Guid or with the repository's Default category.
 */
using System;
using Tallarel.Helpdesk.Automations.Base;
using Tallarel.Helpdesk.CategoriesAndPriorities;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class CategoryConditionExtend : IConditionExtend
    {
        private readonly ICategoryRepository _categoryRepository;
        public CategoryConditionExtend(ICategoryRepository categoryRepository)
        {
            _categoryRepository = categoryRepository;
        }

        public Func<T, bool> Filter<T>(IExtendedCondition extendedCondition)
        {
            // Throws InvalidCastException for any other condition type; any target that is not a
            // Ticket makes every predicate below false, the IsNot ones included.
            var condition = (CategoryCondition)extendedCondition;
            switch (condition.Operator)
            {
                case DefaultOperatorIs.Is:
                    return (T t) => t is Ticket && (t as Ticket).Category.Id == condition.Argument;
                case DefaultOperatorIs.IsNot:
                    return (T t) => t is Ticket && (t as Ticket).Category.Id != condition.Argument;
                // Default is read inside the predicate, so each evaluation uses the repository's
                // current default category.
                case DefaultOperatorIs.IsDefault:
                    return (T t) => t is Ticket && (t as Ticket).Category.Id == _categoryRepository.Default.Id;
                case DefaultOperatorIs.IsNotDefault:
                    return (T t) => t is Ticket && (t as Ticket).Category.Id != _categoryRepository.Default.Id;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
