using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.AssigneeGroup
{
    internal class FromAssigneeGroupConditionFilterBuilder : AFilterBuilder<AssigneeGroupCondition>
    {
        /// <summary>
        /// Tests whether a ticket's assignee belongs to the condition's group, directly or through
        /// a parent group (the user's AllGroups); an unassigned ticket is in no group. Targets that
        /// are not tickets never match.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(AssigneeGroupCondition condition)
        {
            var groupId = condition.Argument?.Id;
            switch (condition.Operator)
            {
                case OperatorIsInGroup.IsInGroup:
                    return t => t is Ticket && (t as Ticket).Assignee != null
                                && (t as Ticket).Assignee.AllGroups.Any(g => g.UserGroupId == groupId);
                case OperatorIsInGroup.IsNotInGroup:
                    return t => t is Ticket && ((t as Ticket).Assignee == null
                                || !(t as Ticket).Assignee.AllGroups.Any(g => g.UserGroupId == groupId));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
