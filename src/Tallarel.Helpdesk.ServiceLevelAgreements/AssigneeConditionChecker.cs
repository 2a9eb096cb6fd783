/*
 * Decides whether a ticket's assignee satisfies an assignee condition. It compares the assignee's
 * Id with the Ids of the users listed in the condition, under an equal or not-equal operator.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    internal class AssigneeConditionChecker : IConditionChecker<AssigneeMetricCondition>
    {
        #region Implementation of IConditionChecker<in AssigneeMetricCondition>

        public bool IsConditionFullFiled(AssigneeMetricCondition condition, Ticket ticket)
        {
            // A ticket without an assignee fails the condition under either operator, IsNotEqual
            // included.
            if (ticket.Assignee == null)
            {
                return false;
            }

            switch (condition.Operator)
            {
                case EqualConditionOperator.IsEqual:
                    return condition.Values.Select(u => u.Id).Contains(ticket.Assignee.Id);
                case EqualConditionOperator.IsNotEqual:
                    return !condition.Values.Select(u => u.Id).Contains(ticket.Assignee.Id);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
}
