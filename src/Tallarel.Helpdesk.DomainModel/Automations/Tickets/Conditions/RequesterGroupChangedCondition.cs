/*
 * Ticket condition that pairs an OperatorIsInGroup operator with a user-group argument.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class RequesterGroupChangedCondition : AutomationCondition, IEntity<Guid>, ITicketConditionType
    {
        public RequesterGroupChangedCondition(OperatorIsInGroup @operator, UserGroup requesterGroup)
        {
            Operator = @operator;
            Argument = requesterGroup;
        }

        protected RequesterGroupChangedCondition()
        {
        }

        public virtual UserGroup Argument { get; set; }

        public OperatorIsInGroup Operator { get; set; }

        /// <summary>
        /// This type is TicketRequesterGroup, which differs from the assignee group conditions that
        /// share the same shape.
        /// </summary>
        public TicketConditionType Type => TicketConditionType.TicketRequesterGroup;
    }
}
