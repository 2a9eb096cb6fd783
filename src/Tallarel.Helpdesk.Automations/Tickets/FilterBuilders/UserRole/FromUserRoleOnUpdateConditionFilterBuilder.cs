using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.UserRole
{
    internal class FromUserRoleOnUpdateConditionFilterBuilder : AFilterBuilder<UserRoleOnUpdateCondition>
    {
        /// <summary>
        /// Tests the Helpdesk role of the user who made a ticket's change; an event that no user
        /// made matches neither operator, and targets that are not events never match.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(UserRoleOnUpdateCondition condition)
        {
            var role = condition.Argument;
            switch (condition.Operator)
            {
                case OperatorIs.Is:
                    return t => t is TicketEvent && (t as TicketEvent).User != null && (t as TicketEvent).User.UserRoleHd == role;
                case OperatorIs.IsNot:
                    return t => t is TicketEvent && (t as TicketEvent).User != null && (t as TicketEvent).User.UserRoleHd != role;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
