/*
 * Holds a condition testing whether a ticket's requester belongs to a user group, using an
 * OperatorIsInGroup operator. Type reports TicketRequesterGroup.
 */
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions
{
    public class RequesterGroupCondition : AutomationCondition, ITicketConditionType
    {
        public RequesterGroupCondition( OperatorIsInGroup @operator, UserGroup requesterGroup )
        {
            Operator = @operator;
            Argument = requesterGroup;
        }

        protected RequesterGroupCondition()
        {
        }

        /// <summary>
        /// The group whose membership the operator tests.
        /// </summary>
        public virtual UserGroup Argument { get; set; }
        public OperatorIsInGroup Operator { get; set; }

        public TicketConditionType Type => TicketConditionType.TicketRequesterGroup;
    }
}
