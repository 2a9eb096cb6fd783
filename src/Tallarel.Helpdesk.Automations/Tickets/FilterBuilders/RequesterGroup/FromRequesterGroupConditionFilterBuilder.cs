using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.RequesterGroup
{
    internal class FromRequesterGroupConditionFilterBuilder : AFilterBuilder<RequesterGroupCondition>
    {
        /// <summary>
        /// Tests whether a ticket's requester belongs to the condition's group, directly or
        /// through a parent group (the user's AllGroups); a ticket with no requester is in no
        /// group. Targets that are not tickets never match.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(RequesterGroupCondition condition)
        {
            var groupId = condition.Argument?.Id;
            switch (condition.Operator)
            {
                case OperatorIsInGroup.IsInGroup:
                    return t => t is Ticket && (t as Ticket).Requester != null
                                && (t as Ticket).Requester.AllGroups.Any(g => g.UserGroupId == groupId);
                case OperatorIsInGroup.IsNotInGroup:
                    return t => t is Ticket && ((t as Ticket).Requester == null
                                || !(t as Ticket).Requester.AllGroups.Any(g => g.UserGroupId == groupId));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
