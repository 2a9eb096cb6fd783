/*
 * Decides whether a ticket's requester is one of the users listed in a requester condition,
 * comparing by user Id under an equal or not-equal operator.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    internal class RequesterConditionChecker : IConditionChecker<RequestorMetricCondition>
    {
        #region Implementation of IConditionChecker<in RequestorMetricCondition>

        public bool IsConditionFullFiled(RequestorMetricCondition condition, Ticket ticket)
        {
            switch (condition.Operator)
            {
                case EqualConditionOperator.IsEqual:
                    // A missing requester fails IsEqual, while the IsNotEqual branch below returns
                    // true for it.
                    if (ticket.Requester == null)
                    {
                        return false;
                    }

                    // Example: a condition whose Values have Ids 7 and 9, with a requester whose
                    // Id is 9, gives true here and false under IsNotEqual.
                    return condition.Values.Select(u => u.Id).Contains(ticket.Requester.Id);
                case EqualConditionOperator.IsNotEqual:
                    if (ticket.Requester == null)
                    {
                        return true;
                    }

                    return !condition.Values.Select(u => u.Id).Contains(ticket.Requester.Id);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
}
