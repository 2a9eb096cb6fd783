/*
 * Ticket condition that pairs a FullOperatorIs operator with a user argument.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class AssigneeCondition : AutomationCondition, IEntity<Guid>, ITicketConditionType
    {
        public AssigneeCondition(FullOperatorIs @operator, User user)
        {
            Operator = @operator;
            Argument = user;
        }

        protected AssigneeCondition()
        {
        }

        public virtual User Argument { get; set; }

        public FullOperatorIs Operator { get; set; }

        /// <summary>
        /// This shares TicketAssignee with AssigneeChangedCondition, so the condition type alone
        /// does not say which of the two classes is present.
        /// </summary>
        public TicketConditionType Type => TicketConditionType.TicketAssignee;
    }
}
