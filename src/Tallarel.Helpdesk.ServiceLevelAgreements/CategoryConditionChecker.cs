/*
 * Decides whether a ticket's category is among the categories listed in a category condition.
 * IsEqual returns that membership result and IsNotEqual returns its negation.
 */
using System;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    internal class CategoryConditionChecker : IConditionChecker<CategoryMetricCondition>
    {
        #region Implementation of IConditionChecker<in CategoryMetricCondition>

        public bool IsConditionFullFiled(CategoryMetricCondition condition, Ticket ticket)
        {
            switch (condition.Operator)
            {
                case EqualConditionOperator.IsEqual:
                    return condition.Values.Contains(ticket.Category);
                case EqualConditionOperator.IsNotEqual:
                    return !condition.Values.Contains(ticket.Category);
                // Any operator other than the two equality ones throws, so a new
                // EqualConditionOperator value needs a case here.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
}
