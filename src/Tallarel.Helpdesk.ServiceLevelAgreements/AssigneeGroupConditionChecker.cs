/*
 * Decides whether a ticket's assignee belongs to any of the groups listed in an assignee group
 * condition. The membership test goes to the IsUserMemberOfAnyGroup extension, which gets the
 * condition's group Ids.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Users.Extensions;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    internal class AssigneeGroupConditionChecker : IConditionChecker<AssigneeGroupMetricCondition>
    {
        #region Implementation of IConditionChecker<in AssigneeGroupMetricCondition>

        public bool IsConditionFullFiled(AssigneeGroupMetricCondition condition, Ticket ticket)
        {
            // A missing assignee fails IsInGroup but satisfies IsNotInGroup. The short-circuit
            // operators below keep the membership test from running on a null assignee.
            var isAssigneeNull = ticket.Assignee == null;
            var groupIds = condition.Values.Select(u => u.Id);
            switch (condition.Operator)
            {
                case GroupConditionOperator.IsInGroup:
                    return !isAssigneeNull && ticket.Assignee.IsUserMemberOfAnyGroup(groupIds);
                case GroupConditionOperator.IsNotInGroup:
                    return isAssigneeNull || !ticket.Assignee.IsUserMemberOfAnyGroup(groupIds);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
}
