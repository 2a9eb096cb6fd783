/*
 * Ticket condition that pairs an OperatorIsInGroup operator with a user-group argument and reports
 * TicketAssigneeGroup as its type.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class AssigneeGroupChangedCondition : AutomationCondition, IEntity<Guid>, ITicketConditionType
    {
        /// <summary>
        /// The parameter named requesterGroup is stored as the group Argument, here used for the
        /// assignee group.
        /// </summary>
        public AssigneeGroupChangedCondition(OperatorIsInGroup @operator, UserGroup requesterGroup)
        {
            Operator = @operator;
            Argument = requesterGroup;
        }

        protected AssigneeGroupChangedCondition()
        {
        }

        public virtual UserGroup Argument { get; set; }

        public OperatorIsInGroup Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.TicketAssigneeGroup;
    }
}
