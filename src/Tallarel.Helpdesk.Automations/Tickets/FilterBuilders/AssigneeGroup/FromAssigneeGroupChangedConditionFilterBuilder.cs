/*
 * Turns an assignee-group condition into an expression filter that checks the group list of the
 * assignee on a ticket, or on the ticket an event belongs to. Neither operator looks at the event
 * kind, so any ticket event is judged by its ticket's current assignee.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.AssigneeGroup
{
    internal class FromAssigneeGroupChangedConditionFilterBuilder : AFilterBuilder<AssigneeGroupChangedCondition>
    {
        /// <summary>
        /// Tests whether the current assignee of a ticket, or of an event's ticket, belongs to the
        /// condition's group, directly or through a parent group; an unassigned ticket is in no
        /// group.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(AssigneeGroupChangedCondition condition)
        {
            // Null when the condition has no group; each UserGroupId in AllGroups is compared with
            // it.
            var groupId = condition.Argument?.Id;
            switch (condition.Operator)
            {
                case OperatorIsInGroup.IsInGroup:
                    // The Assignee null check comes first so AllGroups is read only on an assigned
                    // ticket.
                    return t => (t is Ticket && (t as Ticket).Assignee != null
                                    && (t as Ticket).Assignee.AllGroups.Any(g => g.UserGroupId == groupId))
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Assignee != null
                                    && (t as TicketEvent).Ticket.Assignee.AllGroups.Any(g => g.UserGroupId == groupId));
                case OperatorIsInGroup.IsNotInGroup:
                    // For tickets and events this is the complement of IsInGroup, unassigned
                    // included; targets of other types match neither.
                    return t => (t is Ticket && ((t as Ticket).Assignee == null
                                    || !(t as Ticket).Assignee.AllGroups.Any(g => g.UserGroupId == groupId)))
                                || (t is TicketEvent && ((t as TicketEvent).Ticket.Assignee == null
                                    || !(t as TicketEvent).Ticket.Assignee.AllGroups.Any(g => g.UserGroupId == groupId)));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
