/*
 * Decides whether a ticket's requester belongs to any of the groups listed in a requester group
 * condition. The test uses the IsUserMemberOfAnyGroup extension over the condition's group Ids.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Users.Extensions;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    internal class RequesterGroupConditionChecker : IConditionChecker<RequestorGroupMetricCondition>
    {
        #region Implementation of IConditionChecker<in RequestorGroupMetricCondition>

        public bool IsConditionFullFiled(RequestorGroupMetricCondition condition, Ticket ticket)
        {
            // This is a deferred projection, evaluated only if the membership test enumerates it.
            var groupIds = condition.Values.Select(u => u.Id);
            switch (condition.Operator)
            {
                case GroupConditionOperator.IsInGroup:
                    // Without a requester there is no membership to test, so IsInGroup fails and
                    // IsNotInGroup succeeds.
                    if(ticket.Requester== null)return false;
                    return ticket.Requester.IsUserMemberOfAnyGroup(groupIds);
                
                case GroupConditionOperator.IsNotInGroup:
                    if(ticket.Requester == null)return true;
                    return !ticket.Requester.IsUserMemberOfAnyGroup(groupIds);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
}
