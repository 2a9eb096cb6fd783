/*
 * Decides whether a ticket's priority satisfies a metric's priority condition by checking if the
 * priority appears in the condition's list of values.
 */
using System;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    /// <summary>
    /// Compares the ticket's priority against the condition's list; NotEqual is the exact negation
    /// of Equal.
    /// </summary>
    internal class PriorityConditionChecker : IConditionChecker<PriorityMetricCondition>
    {
        #region Implementation of IConditionChecker<in PriorityMetricCondition>

        public bool IsConditionFullFiled(PriorityMetricCondition condition, Ticket ticket)
        {
            switch (condition.Operator)
            {
                case EqualConditionOperator.IsEqual:
                    // With an empty Values list, no ticket passes Equal and every ticket passes
                    // NotEqual.
                    return condition.Values.Contains(ticket.Priority);
                case EqualConditionOperator.IsNotEqual:
                    return !condition.Values.Contains(ticket.Priority);
                default:
                    // Any operator value other than these two throws instead of returning a
                    // result.
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
}
