/*
 * Turns a category condition into a ticket-only expression filter: every operator checks that the
 * target is a Ticket before reading its Category, and compares either the category Id or its
 * Default flag.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.Category
{
    internal class FromCategoryConditionFilterBuilder : AFilterBuilder<CategoryCondition>
    {
        /// <summary>
        /// Compares a ticket's category with the condition's, or with the default category; targets
        /// that are not tickets never match.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(CategoryCondition condition)
        {
            // Null when the condition has no category; the value is fixed in the lambda when
            // built.
            var categoryId = condition.Argument?.Id;
            switch (condition.Operator)
            {
                case DefaultOperatorIs.Is:
                    return t => t is Ticket && (t as Ticket).Category.Id == categoryId;
                case DefaultOperatorIs.IsNot:
                    // For tickets IsNot is the complement of Is; other targets fail both.
                    return t => t is Ticket && (t as Ticket).Category.Id != categoryId;
                case DefaultOperatorIs.IsDefault:
                    return t => t is Ticket && (t as Ticket).Category.Default;
                case DefaultOperatorIs.IsNotDefault:
                    return t => t is Ticket && !(t as Ticket).Category.Default;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
