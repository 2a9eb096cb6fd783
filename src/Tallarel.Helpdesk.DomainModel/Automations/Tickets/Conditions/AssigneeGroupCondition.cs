/*
 * Ticket condition that pairs an OperatorIsInGroup operator with a user-group argument.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class AssigneeGroupCondition : AutomationCondition, IEntity<Guid>, ITicketConditionType
    {
        public AssigneeGroupCondition(OperatorIsInGroup @operator, UserGroup requesterGroup)
        {
            Operator = @operator;
            Argument = requesterGroup;
        }

        protected AssigneeGroupCondition()
        {
        }

        public virtual UserGroup Argument { get; set; }

        public OperatorIsInGroup Operator { get; set; }

        /// <summary>
        /// This reports the same type as AssigneeGroupChangedCondition, so the two are told apart
        /// only by class.
        /// </summary>
        public TicketConditionType Type => TicketConditionType.TicketAssigneeGroup;
    }
}
