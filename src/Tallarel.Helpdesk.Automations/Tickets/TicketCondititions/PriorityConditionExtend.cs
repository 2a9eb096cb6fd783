/*
 * Turns a priority condition into a predicate over tickets, using the priority repository for the
 * default priority and for each priority's Order. Filter casts the extended condition to
 * PriorityCondition and picks one lambda by operator. Each lambda is false for any target that is
 * not a Ticket. Repository lookups run inside the lambdas, so they run each time the predicate is
 * evaluated, not when it is built.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.Automations.Base;
using Tallarel.Helpdesk.CategoriesAndPriorities;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class PriorityConditionExtend : IConditionExtend
    {
        private readonly IPriorityRepository _priorityRepository;

        public PriorityConditionExtend(IPriorityRepository priorityRepository)
        {
            _priorityRepository = priorityRepository;
        }

        public Func<T, bool> Filter<T>(IExtendedCondition extendedCondition)
        {
            // The explicit cast throws InvalidCastException if the condition is not a
            // PriorityCondition.
            var condition = (PriorityCondition) extendedCondition;

            switch (condition.Operator)
            {
                case ComparisionOperator.Is:
                    return t => t is Ticket && (t as Ticket).Priority.Id == condition.Argument;
                case ComparisionOperator.IsNot:
                    return t => t is Ticket && (t as Ticket).Priority.Id != condition.Argument;

                case ComparisionOperator.IsDefault:
                    // Default is read on every call, so a changed default priority applies to
                    // predicates built earlier.
                    return t => t is Ticket && (t as Ticket).Priority.Id == _priorityRepository.Default.Id;
                case ComparisionOperator.IsNotDefault:
                    return t => t is Ticket && (t as Ticket).Priority.Id != _priorityRepository.Default.Id;

                // A smaller Order means a higher priority: a ticket with Order 1 against an
                // argument with Order 3 gives 1 < 3, which matches IsHigherThan.
                case ComparisionOperator.IsHigherThan:
                    return t => t is Ticket && _priorityRepository.Get((t as Ticket).Priority.Id).Order < _priorityRepository.Get(condition.Argument).Order;
                case ComparisionOperator.IsLowerThan:
                    return t => t is Ticket && _priorityRepository.Get((t as Ticket).Priority.Id).Order > _priorityRepository.Get(condition.Argument).Order;
                case ComparisionOperator.IsHigherThanOrEqualTo:
                    // Negating "lower than" also lets equal Orders match: Orders 2 and 2 give !(2
                    // > 2), which is true.
                    return t => t is Ticket && !(_priorityRepository.Get((t as Ticket).Priority.Id).Order > _priorityRepository.Get(condition.Argument).Order);
                case ComparisionOperator.IsLowerThanOrEqualTo:
                    return t => t is Ticket && !(_priorityRepository.Get((t as Ticket).Priority.Id).Order < _priorityRepository.Get(condition.Argument).Order);
            }
            // Reached only for an operator with no case above.
            throw new ArgumentOutOfRangeException();
        }
    }
}
